/*
 * Runs one source generator repeatedly and appends each result.
 */
using System.Collections.Generic;
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public class DuplicateListGenerator : ChunkListGenerator
    {
        public ChunkListGenerator source;
        /// <summary>
        /// How many source runs are appended; 0 or less gives an empty list.
        /// </summary>
        public int duplicates = 2; // this is actually duplicates - 1

        public override List<Chunk> OnGenerateChunkList()
        {
            List<Chunk> sourceList = new List<Chunk>();
            for (int i = 0; i < duplicates; i++)
            {
                // Run i gets index (i + 2) times the stored index, so runs reseed the source
                // differently.
                sourceList.AddRange(source.GenerateChunkList((i+2) * externalSeedIndex, externalSeed));
            }
            return sourceList;
        }
    }
}
