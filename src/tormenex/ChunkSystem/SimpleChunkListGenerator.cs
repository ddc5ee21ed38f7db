/*
 * Returns its configured chunk list itself, not a copy, so callers changing it change this list.
 */
using System.Collections.Generic;
using UnityEngine;


namespace tormenex.ChunkSystem
{
    public class SimpleChunkListGenerator : ChunkListGenerator
    {
        public List<Chunk> chunkList = new List<Chunk>();

        public override List<Chunk> OnGenerateChunkList()
        {
            return this.chunkList;
        }
    }
}
