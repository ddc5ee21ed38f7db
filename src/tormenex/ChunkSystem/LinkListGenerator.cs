/*
 * Forwards to one source generator, passing its already scaled seed index on unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public class LinkListGenerator : ChunkListGenerator
    {
        public ChunkListGenerator source;

        public override List<Chunk> OnGenerateChunkList()
        {
            return this.source.GenerateChunkList(externalSeedIndex, externalSeed);
        }
    }
}
