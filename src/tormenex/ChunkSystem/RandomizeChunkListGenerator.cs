using System.Collections.Generic;
using UnityEngine;

namespace tormenex.ChunkSystem
{
    /// <summary>
    /// Returns the source list shuffled with this generator's own seed.
    /// </summary>
    public class RandomizeChunkListGenerator : ChunkListGenerator
    {
        public ChunkListGenerator source;

        public override List<Chunk> OnGenerateChunkList()
        {
            List<Chunk> sourceList = new List<Chunk>(source.GenerateChunkList(externalSeedIndex, externalSeed));
            // Reseed so the shuffle does not depend on how many draws the source used.
            ResetSeed();
            // Shuffles a copy, so a SimpleChunkListGenerator source keeps its own list's order.
            sourceList.Shuffle();
            return sourceList;
        }
    }
}
