/*
 * Returns a random count of prefabs taken from the front of an optionally shuffled list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public class SimplePrefabComposer : PrefabComposer
    {
        public int takeBetween;
        public int and;
        public List<GameObject> of = new List<GameObject>();
        public bool shuffle = true;

        protected override List<GameObject> OnGetPrefabs(Transform instantiationTransform)
        {
            List<GameObject> gameObjectList = new List<GameObject>();

            // Exactly one wanted: picks one at random without shuffling.
            if(this.takeBetween == this.and && this.and == 1)
            {
                gameObjectList.Add(this.of[Random.Range(0, this.of.Count)]);
                return gameObjectList;
            }

            if (shuffle)
                this.of.Shuffle();

            // Integer Range excludes its maximum, hence and + 1: 1 and 3 give 1 to 3.
            int takeAmount = Random.Range(this.takeBetween, this.and + 1);
            for (int i = 0; i < takeAmount; i++)
            {
                gameObjectList.Add(this.of[i]);
            }
            return gameObjectList;
        }
    }
}
