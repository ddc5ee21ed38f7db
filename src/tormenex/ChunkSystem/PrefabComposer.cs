/*
 * Base for prefab composers; each call reseeds with the caller's seed and index times 88, then
 * lets the subclass choose prefabs for a transform.
 */
using System.Collections.Generic;
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public abstract class PrefabComposer : InternalSeedMonoBehavior
    {
        protected abstract List<GameObject> OnGetPrefabs(Transform instantiationTransform);
        public List<GameObject> GetPrefabs(Transform instantiationTransform, int externalSeedIndex, int externalSeed)
        {
            this.SetSeed(externalSeedIndex, 88, externalSeed);
            return OnGetPrefabs(instantiationTransform);
        }
    }
}
