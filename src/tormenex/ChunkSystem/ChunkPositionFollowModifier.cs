using UnityEngine;

namespace tormenex.ChunkSystem
{
    /// <summary>
    /// Adds a scaled share of another chainer's path offset at the chunk's x.
    /// </summary>
    public class ChunkPositionFollowModifier : ChunkTransformModifier
    {
        public ChunkChainer baseChunkChainer;
        public float strengthZ = 0f;     // 0 no effect (straight), 1 full effect (like the base chaining)
        public float strengthY = 1f;     // 0 no effect (straight), 1 full effect (like the base chaining)

        InterpolatedPathX interpolatedPathX = new InterpolatedPathX();
        public override void OnModifyChunkTransform(Chunk chunk)
        {
            // The path clamps to its end points, so chunks beyond the path take the nearest end
            // value.
            Vector3 basePosition = baseChunkChainer.GetInterpolatedPath().GetInterpoationAt(chunk.transform.position.x);
            // The path's x is ignored, so the chunk is only moved along y and z.
            Vector3 newPosition = new Vector3(0, strengthY * basePosition.y, strengthZ * basePosition.z);
            chunk.transform.position += newPosition;
        }
    }
}
