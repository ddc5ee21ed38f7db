/*
 * Builds a list of amount chunks drawn at random, with repeats, from a source list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public class PickRandomChunkListGenerator : ChunkListGenerator
    {
        public ChunkListGenerator source;
        public int amount;

        public override List<Chunk> OnGenerateChunkList()
        {
            List<Chunk> sourceList = new List<Chunk>();
            List<Chunk> sourceChunkList = this.source.GenerateChunkList(externalSeedIndex, externalSeed);
            // Reseeds after the source's own SetSeed, so picks follow this generator's seed alone.
            ResetSeed();
            for (int i = 0; i < this.amount; i++)
            {
                sourceList.Add(sourceChunkList[Random.Range(0, sourceChunkList.Count)]);
            }
            return sourceList;
        }
    }
}
