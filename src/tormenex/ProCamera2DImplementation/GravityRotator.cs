/*
 * Tilts this object about Z every LateUpdate to follow the direction of 2D gravity.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

namespace tormenex.ProCamera2DImplementation
{

    public class GravityRotator : BasePC2D {

        public float factor = 1;

        void LateUpdate()
        {
            Vector3 rot = transform.rotation.eulerAngles;
            // For example, gravity (1, -1) normalizes to x ≈ 0.707; asin gives 45°, which is then
            // scaled by factor.
            rot.z = Mathf.Asin(Physics2D.gravity.normalized.x) * 180 / Mathf.PI * factor;
            transform.rotation = Quaternion.Euler(rot);
        }

    }

}//namespace
