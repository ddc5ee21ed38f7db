/*
 * Passes on a wrapped composer's prefabs with the given probability, else returns an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public class ProbailityPrefabComposer : PrefabComposer
    {
        public PrefabComposer prafabComposer;
        public float probability = 0.5f;

        protected override List<GameObject> OnGetPrefabs(Transform instantiationTransform)
        {
            // A draw in 0 to 1 below probability: 0.3 passes about 30% of calls, 0 never.
            if (Random.Range(0f, 1f) < probability)
                return prafabComposer.GetPrefabs(instantiationTransform, externalSeedIndex, externalSeed);
            else
                return new List<GameObject>();
        }
    }
}
