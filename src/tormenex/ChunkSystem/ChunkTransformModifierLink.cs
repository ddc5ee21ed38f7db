using UnityEngine;

namespace tormenex.ChunkSystem
{
    /// <summary>
    /// No-op modifier used only to pass the chain on through next.
    /// </summary>
    public class ChunkTransformModifierLink : ChunkTransformModifier
    {
        public override void OnModifyChunkTransform(Chunk chunk)
        {
            // do nothing, it just links modifiers in a chain
        }
    }
}
