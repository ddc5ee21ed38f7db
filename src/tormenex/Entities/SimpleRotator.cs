/*
 * Spins this object around Z on every physics step at velocity degrees per second, through its
 * Rigidbody2D or through the transform; unlike Cog, it ignores visibility.
 */
using UnityEngine;
using tormenex.Essentials;

namespace tormenex.Entities
{
    public class SimpleRotator : Entity
    {
        public bool useRigidbody = false;
        public float velocity = 1;

        public override void OnReset(bool immediately)
        {
        }

        void FixedUpdate()
        {
            if (this.useRigidbody)
            {
                // The body is looked up on every step instead of being cached.
                Rigidbody2D rigidbody2D = GetComponent<Rigidbody2D>();
                rigidbody2D.MoveRotation(rigidbody2D.rotation + this.velocity * Time.deltaTime);
            }
            else
            {
                transform.Rotate(0, 0, this.velocity * Time.deltaTime);
            }
        }

    }
}
