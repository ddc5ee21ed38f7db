/*
 * Base for chunk list generators; each call reseeds with the caller's seed and index times 66,
 * then lets the subclass build the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public abstract class ChunkListGenerator : InternalSeedMonoBehavior
    {
        public abstract List<Chunk> OnGenerateChunkList();

        public List<Chunk> GenerateChunkList(int externalSeedIndex, int externalSeed)
        {
            this.SetSeed(externalSeedIndex, 66, externalSeed);
            return OnGenerateChunkList();
        }
    }
}
