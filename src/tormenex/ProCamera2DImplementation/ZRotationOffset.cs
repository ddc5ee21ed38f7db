/*
 * While active, shifts the ProCamera2D view every frame by offset units along this object's
 * rotated up direction; SetOffset and SetOffsetActive are its controls.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

namespace tormenex.ProCamera2DImplementation
{

    public class ZRotationOffset : BasePC2D
    {

        float offset = 0;
        bool offsetIsActive = false;

        public void SetOffset(float offset)
        {
            this.offset = offset;
        }

        public void SetOffsetActive(bool active)
        {
            this.offsetIsActive = active;
        }

        void Update()
        {
            if (offsetIsActive)
            {
                // With the Sin(-z) and Cos(-z) form, the shift is (0, offset) at 0° and (-offset,
                // 0) at 90°.
                ProCamera2D.ApplyInfluence(new Vector2(
                    Mathf.Sin(-transform.rotation.eulerAngles.z * Mathf.PI / 180) * offset,
                    Mathf.Cos(-transform.rotation.eulerAngles.z * Mathf.PI / 180) * offset
                   ));
            }
        }
    }

}//namespace
