/*
 * Jitters a content object's own position, rotation and scale by uniform random offsets within
 * plus or minus each configured range.
 */
using tormenex.Essentials;
using UnityEngine;

namespace tormenex.ChunkSystem
{
    public class ChunkContentTransformRandomizer : ChunkContentModifier
    {
        public Vector3 posRandom = Vector3.zero;
        public Vector3 rotRandom = Vector3.zero;
        public Vector3 scaleRandom = Vector3.zero;

        public override void OnModifyChunkContent(Chunk chunk)
        {
            transform.position = new Vector3(
                transform.position.x + Random.Range(-posRandom.x, posRandom.x),
                transform.position.y + Random.Range(-posRandom.y, posRandom.y),
                transform.position.z + Random.Range(-posRandom.z, posRandom.z));
            // Base angles are read back from the quaternion, so they may be normalized forms of
            // what was set.
            transform.rotation = Quaternion.Euler(
                transform.rotation.eulerAngles.x + Random.Range(-rotRandom.x, rotRandom.x),
                transform.rotation.eulerAngles.y + Random.Range(-rotRandom.y, rotRandom.y),
                transform.rotation.eulerAngles.z + Random.Range(-rotRandom.z, rotRandom.z));
            // Scale offsets are added, not multiplied: scale 1 with scaleRandom 0.5 lands in 0.5
            // to 1.5, and a range above the current scale can flip its sign.
            transform.localScale = new Vector3(
                transform.localScale.x + Random.Range(-scaleRandom.x, scaleRandom.x),
                transform.localScale.y + Random.Range(-scaleRandom.y, scaleRandom.y),
                transform.localScale.z + Random.Range(-scaleRandom.z, scaleRandom.z));

        }
    }
}
