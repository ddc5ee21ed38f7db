using tormenex.Essentials;
using UnityEngine;

namespace tormenex.WeaponSystem2D
{
    /// <summary>
    /// Aims a WeaponLauncher at the target and fires while the target is inside the radius and the
    /// angle window, and visible when mustBeVisible is set.
    /// </summary>
    public class WeaponAI : Entity
    {
        /**
         * The weaponLauncher the weaponAI will aim at
         */
        public WeaponLauncher weaponLauncher;

        /**
         * The target the WeaponAI will aim at
         */
        public GameObject target;

        /// <summary>
        /// Range in world units, measured in the XY plane.
        /// </summary>
        public float activeRadius = 10;
        /**
         * Where the weaponAI is pointing, to each side, ex: 25 will be 25 to the left 25 to the right.
         * 
         * Headers are based on unity relative coords system (0 up, 90 right, 180 down, -90 left)
         */
        public float activeDirection;
        /// <summary>
        /// Full width of the cone in degrees, centred on activeDirection. A value of 50 allows 25
        /// to each side.
        /// </summary>
        public float activeAngleSpread = 50;
        /// <summary>
        /// SmoothDampAngle gets a smooth time of 1 / aimSpeed. For example, aimSpeed 2 gives 0.5 s.
        /// </summary>
        public float aimSpeed = 1;
        /// <summary>
        /// Fires only while the smoothed aim is within this many degrees of the target heading.
        /// </summary>
        public float aimShootAngleTolerance = 10;
        public bool mustBeVisible = true;
        public bool doIdleRandomAiming = true;
        public float idleRandomAimingFrequency = 1;
        public float idleRandomAimingSpeed = 1;

        // DEBUG settings
        public bool checkRaycast;

        // cache variables
        float currentAimAngle;
        /// <summary>
        /// Velocity state for SmoothDampAngle. It must persist between frames for the damping to
        /// work.
        /// </summary>
        float angleDampVelocity;
        /// <summary>
        /// Scratch vectors shared by the helpers below. Each helper overwrites the components it
        /// uses before reading them.
        /// </summary>
        private Vector2 t1 = new Vector2(), t2 = new Vector2();

        /**
         * activeRadius; full, init - headers are based on unity relative coords system (0 up, 90 right,180 down, -90 left)
         */
        bool TargetInActiveRadius()
        {
            // Only x and y are compared, so a difference in z never puts the target out of range.
            t1.x = target.transform.position.x;
            t1.y = target.transform.position.y;
            t2.x = transform.position.x;
            t2.y = transform.position.y;
            return Vector2.Distance(t1, t2) <= activeRadius;
        }

        /**
         * activeDirection + activeAngleSpread; full, init - headers are based on unity relative coords system (0 up, 90 right, 180 down, -90 left)
         */
        bool TargetInActiveAngle()
        {
            // DeltaAngle wraps around, so headings 170 and -170 count as 20 degrees apart.
            if (Mathf.Abs(Mathf.DeltaAngle(AbsoluteTargetDirection(), AbsoluteDirection())) <= (activeAngleSpread / 2))
            {
                return true;
            }

            return false;
        }

        /**
         * Absolute angle between the WeaponAI and the target
         */
        float AbsoluteTargetDirection()
        {
            t1.x = (target.transform.position.x - transform.position.x);
            t1.y = (this.target.transform.position.y - transform.position.y);
            // Converts atan2's angle (0 right, counterclockwise) into a heading (0 up, clockwise).
            // A target to the right gives atan2 0 and heading 90. Up gives 90 and heading 0. Left
            // gives 180 and heading -90.
            return -((Mathf.Atan2(t1.y, t1.x) * 180 / Mathf.PI) - 90);
        }

        /**
         * Absolute angle you would get if you nowify the AI to face a direction based on its initial rotation
         */
        float AbsoluteDirection()
        {
            /* relative = 0            ~ absolute = -initEuler.z */
            /* relative = initEuler.z  ~ absolute = 0 */ 
            return -transform.rotation.eulerAngles.z + activeDirection;
        }

        // Update is called once per frame
        void Update()
        {
            // Every branch that does not aim turns shooting off, so the launcher stops as soon as
            // any condition fails.
            if (mustBeVisible == false || IsVisible())
            {
                // The angle window uses this object's rotation, not the launcher's, so the window
                // stays put while the launcher turns.
                if (this.TargetInActiveRadius() && this.TargetInActiveAngle())
                {
                    // process angle math
                    this.currentAimAngle = -this.weaponLauncher.transform.rotation.eulerAngles.z;
                    // The current aim, read back from the launcher's rotation just above, uses the
                    // same clockwise heading convention as this target heading.
                    float absoluteTargetAngle = this.AbsoluteTargetDirection();

                    currentAimAngle = Mathf.SmoothDampAngle(currentAimAngle, absoluteTargetAngle, ref angleDampVelocity, (1 / this.aimSpeed));

                    // SetAngle negates the heading back into Unity's z rotation.
                    weaponLauncher.SetAngle(currentAimAngle);

                    // The shooting gate uses the smoothed aim. With a tolerance of 10, firing
                    // starts once the aim is within 10 degrees of the target.
                    if (Mathf.Abs(Mathf.DeltaAngle(currentAimAngle, absoluteTargetAngle)) <= aimShootAngleTolerance)
                    {
                        
                        weaponLauncher.SetShooting(true);
                    }
                    else
                    {
                        weaponLauncher.SetShooting(false);
                    }
                }
                else
                {
                    weaponLauncher.SetShooting(false);
                }
            }
            else
            {
                weaponLauncher.SetShooting(false);
            }

        }

        /// <summary>
        /// Gizmos use the same heading convention: x uses sin and y uses cos, so heading 0 points
        /// up.
        /// </summary>
        void OnDrawGizmosSelected()
        {
            // Draw a green sphere at the transform's position
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(transform.position, activeRadius);

            // draw ranges
            // main turret direction line
            Gizmos.color = Color.red;
            // Heading 90 gives sin 1 and cos 0, a line straight to the right of length
            // activeRadius.
            Gizmos.DrawLine(transform.position, new Vector3((transform.position.x + activeRadius * Mathf.Sin(AbsoluteDirection() / 180 * Mathf.PI)),
                (transform.position.y + activeRadius * Mathf.Cos(AbsoluteDirection() / 180 * Mathf.PI)),
                transform.position.z));

            // left range line
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(transform.position, new Vector3((transform.position.x + activeRadius * Mathf.Sin((AbsoluteDirection() + (activeAngleSpread/2)) / 180 * Mathf.PI)),
                (transform.position.y + activeRadius * Mathf.Cos((AbsoluteDirection() + (activeAngleSpread / 2)) / 180 * Mathf.PI)),
                transform.position.z));

            // right range line
            Gizmos.DrawLine(transform.position, new Vector3((transform.position.x + activeRadius * Mathf.Sin((AbsoluteDirection() - (activeAngleSpread / 2)) / 180 * Mathf.PI)),
                (transform.position.y + activeRadius * Mathf.Cos((AbsoluteDirection() - (activeAngleSpread / 2)) / 180 * Mathf.PI)),
                transform.position.z));
        }

        public override void OnReset(bool immediately)
        {
        }
    }
}
