/*
 * Delegates to the generator paired with the current level, passing its own scaled seed on.
 */
using tormenex.Essentials;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public class LevelSpecificChunkListGenerator : ChunkListGenerator
    {
        [Serializable]
        public class Element
        {
            public UnityEngine.Object level;
            public ChunkListGenerator chunkListGenerator;
        }

        public List<Element> levelChoose = new List<Element>();
        
        public override List<Chunk> OnGenerateChunkList()
        {
            for (int i = 0; i < this.levelChoose.Count; i++)
            {
                // The first entry whose level equals Level.CurrentLevel wins; later matches are
                // not checked.
                if (Level.CurrentLevel == this.levelChoose[i].level)
                    return this.levelChoose[i].chunkListGenerator.GenerateChunkList(externalSeedIndex, externalSeed);
            }
            // With no match an error is logged and null returned instead of a list.
            Debug.LogError("Level Selection does not match!");
            return null;
        }
    }
}
