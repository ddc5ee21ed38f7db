/*
 * Takes a random count of child composers and joins their prefab lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public class TakeRandomPrefabComposer : PrefabComposer
    {
        public int takeBetween;
        public int and;
        public List<PrefabComposer> of = new List<PrefabComposer>(); // not a prefab list, but a list of PrefabComposer!
        public bool shuffle = true;

        protected override List<GameObject> OnGetPrefabs(Transform instantiationTransform)
        {
            // Exactly one wanted: one child picked at random, seeded with index times 19.
            if (this.takeBetween == this.and && this.and == 1)
            {
                return this.of[Random.Range(0, this.of.Count)].GetPrefabs(instantiationTransform, externalSeedIndex * 19, externalSeed);
            }

            int takeAmount = this.of.Count;
            // If takeBetween and and both equal the child count, every child runs in list order
            // with no shuffle or draw.
            if (this.takeBetween != this.and || this.and != this.of.Count)
            {
                if (shuffle)
                    this.of.Shuffle();
                takeAmount = Random.Range(this.takeBetween, this.and + 1);
            }

            List<GameObject> gameObjectList = new List<GameObject>();
            for (int i = 0; i < takeAmount; i++)
            {
                // Each child gets index times 19 times (i + 1), so its seed follows its list
                // position after any shuffle.
                gameObjectList.AddRange(this.of[i].GetPrefabs(instantiationTransform, externalSeedIndex * 19 * (i + 1), externalSeed));
            }
            return gameObjectList;
        }
    }
}
