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
            List<Chunk> sourceList = source.GenerateChunkList(externalSeedIndex, externalSeed);
            // Reseed so the shuffle does not depend on how many draws the source used.
            ResetSeed();
            // Shuffles the returned list in place; a SimpleChunkListGenerator source returns its
            // own field, so that list is reordered.
            sourceList.Shuffle();
            return sourceList;
        }
    }
}
