/*
 * Base for a linked chain of chunk transform modifiers: each reseeds, changes the chunk, then
 * hands it to next.
 */
using tormenex.Essentials;
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public abstract class ChunkTransformModifier : InternalSeedMonoBehavior
    {
        public ChunkTransformModifier next;
        public abstract void OnModifyChunkTransform(Chunk chunk);
        public void ModifyChunkTransform(Chunk chunk, int externalSeedIndex, int externalSeed)
        {
            this.SetSeed(externalSeedIndex, 44, externalSeed);
            OnModifyChunkTransform(chunk);
            if(next != null)
            {
                // Index grows by 4 per link, so a chain started at 1 seeds its links with 1, 5, 9
                // times 44.
                next.ModifyChunkTransform(chunk, externalSeedIndex + 4, externalSeed);
            }
        }
    }
}
