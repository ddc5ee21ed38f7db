/*
 * Tilts the global 2D physics gravity left or right by an angle that eases toward a target each
 * frame, based on a state set from outside through SetGravityState. RIGHT eases toward +maxAngle,
 * LEFT toward -maxAngle, and NONE back to zero at backSpeed. Update then rewrites
 * Physics2D.gravity from that angle, scaled by gravityMultiplier.
 */
using UnityEngine;

namespace Hati.GameMechanics
{
    using tormenex.Essentials;

    public class GravityController : Entity
    {
        public enum GravityState
        {
            RIGHT,
            LEFT,
            NONE
        }

        float currentAngle = 0.0f;
        public float maxAngle = 45.0f;
        public float rotationSpeed = 10.0f;
        public float backSpeed = 10.0f;
        public float gravityMultiplier = 1.0f;

        private GravityState gravityState = GravityState.NONE;

        public float GetCurrentAngle()
        {
            return currentAngle;
        }
        void Awake()
        {
            OnReset(true);
        }

        public override void OnReset(bool immediately)
        {
            currentAngle = 0.0f;
            // Puts gravity straight down; the next Update replaces it with the angle-based value
            // of length 9.81 times gravityMultiplier.
            Physics2D.gravity = new Vector2(0.0f, -9.71f);
        }

        public void SetGravityState(GravityState gravityState)
        {
            this.gravityState = gravityState;
        }

        Vector2 cached = Vector2.zero;
        void Update()
        {
            // -- set angle
            if (gravityState == GravityState.RIGHT)
            { 
                // Lerp with a frame-time factor moves a share of the remaining gap each frame. For
                // example, rotationSpeed 10 at 1/60 s closes about 17% of the way toward 45 per
                // frame; a factor above 1 is clamped, which snaps straight to the target.
                currentAngle = Mathf.Lerp(currentAngle, maxAngle, rotationSpeed * Time.smoothDeltaTime);
            }else if(gravityState == GravityState.LEFT)
            {
                currentAngle = Mathf.Lerp(currentAngle, -maxAngle, rotationSpeed * Time.smoothDeltaTime);
            }
            else
            {
                currentAngle = Mathf.Lerp(currentAngle, 0.0f, backSpeed * Time.smoothDeltaTime);
            }

            // -- apply
            cached.x = Mathf.Sin(currentAngle * 3.1415f / 180.0f) * 9.81f;
            // Angle 0 gives gravity (0, -9.81); +45 gives about (6.94, -6.94), pulling to the
            // right.
            cached.y = -Mathf.Cos(currentAngle * 3.1415f / 180.0f) * 9.81f;
            Physics2D.gravity = cached * gravityMultiplier;
        }
    }
}
