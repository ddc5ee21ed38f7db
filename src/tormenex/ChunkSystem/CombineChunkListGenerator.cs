/*
 * Concatenates the lists of several source generators in order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public class CombineChunkListGenerator : ChunkListGenerator
    {
        public List<ChunkListGenerator> sources;

        public override List<Chunk> OnGenerateChunkList()
        {
            List<Chunk> sourceList = new List<Chunk>();
            for (int i = 0; i < this.sources.Count; i++)
            {
                // Source i gets the stored index plus i plus 2, where the stored index is already
                // the caller's times 66.
                sourceList.AddRange(this.sources[i].GenerateChunkList(externalSeedIndex + (i + 2), externalSeed));
            }
            return sourceList;
        }
    }
}
