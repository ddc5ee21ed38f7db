/*
 * Jitters a chunk's position, rotation and scale by uniform offsets within plus or minus each
 * range, drawn from the random state this modifier just seeded.
 */
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public class ChunkTransformRandomModifier : ChunkTransformModifier
    {
        public Vector3 posRandom = Vector3.zero;
        public Vector3 rotRandom = Vector3.zero;
        public Vector3 scaleRandom = Vector3.zero;

        public override void OnModifyChunkTransform(Chunk chunk)
        {
            // Position ranges are half-widths: posRandom.y 2 moves y by up to 2 either way.
            chunk.transform.position = new Vector3(
                    chunk.transform.position.x + Random.Range(-posRandom.x, posRandom.x),
                    chunk.transform.position.y + Random.Range(-posRandom.y, posRandom.y),
                    chunk.transform.position.z + Random.Range(-posRandom.z, posRandom.z));
            // Angles are re-read as eulerAngles, which Unity reports in 0 to 360 degrees, before
            // the offset is added.
            chunk.transform.rotation = Quaternion.Euler(
                    chunk.transform.rotation.eulerAngles.x + Random.Range(-rotRandom.x, rotRandom.x),
                    chunk.transform.rotation.eulerAngles.y + Random.Range(-rotRandom.y, rotRandom.y),
                    chunk.transform.rotation.eulerAngles.z + Random.Range(-rotRandom.z, rotRandom.z));
            // Scale offsets are added, not multiplied, so scaleRandom 0.5 on scale 1 gives 0.5 to
            // 1.5.
            chunk.transform.localScale = new Vector3(
                    chunk.transform.localScale.x + Random.Range(-scaleRandom.x, scaleRandom.x),
                    chunk.transform.localScale.y + Random.Range(-scaleRandom.y, scaleRandom.y),
                    chunk.transform.localScale.z + Random.Range(-scaleRandom.z, scaleRandom.z));
        }
    }
}
