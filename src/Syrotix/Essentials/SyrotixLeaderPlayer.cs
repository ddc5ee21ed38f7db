using UnityEngine;

namespace Syrotix.Essentials
{
    using tormenex.Essentials;
    using tormenex.ChunkSystem;
    public class SyrotixLeaderPlayer : Player
    {
        public ChunkChainer chunkChainerToFollow;
        public float velocity = 1.0f;
        public Vector3 offset = Vector2.zero;
        Vector3 tempVector3 = Vector2.zero;
        void Update()
        {
            // Moves the path x, the position less offset, forward by velocity times frame time and
            // puts the object on the followed path at that x, then adds offset.
            tempVector3 = chunkChainerToFollow.GetInterpolatedPath().GetInterpoationAt(transform.position.x - offset.x + velocity * Time.deltaTime);
            transform.position = tempVector3 + offset;
        }

        public override void OnReset(bool immediately)
        {
        }
    }
}
