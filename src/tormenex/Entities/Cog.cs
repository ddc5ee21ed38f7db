/*
 * Spins this object around Z at velocity degrees per second while its mesh renderer is visible,
 * either through its Rigidbody2D or by rotating the transform directly.
 */
using UnityEngine;
using tormenex.Essentials;

namespace tormenex.Entities
{
    public class Cog : Entity
    {
        public bool useRigidbody = false;
        public float velocity = 1;

        Rigidbody2D rigidbody2D;

        protected override void Awake()
        {
            base.Awake();
            //get components
            if (this.useRigidbody)
            {
                // The body is fetched once here, so useRigidbody must already be set when Awake
                // runs for the Rigidbody2D path to have a body.
                this.rigidbody2D = GetComponent<Rigidbody2D>();
                if (this.rigidbody2D == null)
                {
                    Debug.LogError("No Rigidbody2D attached!");
                }
            }
        }

        public override void OnReset(bool immediately)
        {
        }

        void FixedUpdate()
        {
            if (IsVisible())
            {
                if (this.useRigidbody)
                {
                    // Inside FixedUpdate, Time.deltaTime returns the fixed step, so each tick adds
                    // velocity × step degrees; for example 90 × 0.02 = 1.8°.
                    this.rigidbody2D.MoveRotation(this.rigidbody2D.rotation + this.velocity * Time.deltaTime);
                }
                else
                {
                    transform.Rotate(0, 0, this.velocity * Time.deltaTime);
                }
            }
        }

    }
}
