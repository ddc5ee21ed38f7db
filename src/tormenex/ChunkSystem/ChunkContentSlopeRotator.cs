/*
 * Tilts a content object about z to follow its chunk's path slope at the object's x.
 */
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public class ChunkContentSlopeRotator : ChunkContentModifier
    {
        public float rotationAmount; // = 1, 0 no rotation

        public override void OnModifyChunkContent(Chunk chunk)
        {
            float slope = chunk.ChunkChainer.GetInterpolatedPath().GetSlopeAt(transform.position.x);
            Vector3 rot = transform.rotation.eulerAngles;
            // Slope 1 gives atan 45 degrees, added to z at rotationAmount 1.
            rot.z += Mathf.Atan(slope) * 180 / Mathf.PI * rotationAmount;
            transform.rotation = Quaternion.Euler(rot);
        }
    }
}
