/*
 * Every LateUpdate, eases this object's rotation toward facing the camera target's XY point on the
 * z = 0 plane.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

namespace tormenex.ProCamera2DImplementation
{

    public class RotateToLook : BasePC2D
    {
        Quaternion targetRotation;
        Vector3 targetPosition;

        public float speed = 5f;

        void LateUpdate()
        {
            targetPosition.x = ProCamera2D.CameraTargetPosition.x;
            targetPosition.y = ProCamera2D.CameraTargetPosition.y;
            targetPosition.z = 0;
            targetRotation = Quaternion.LookRotation(targetPosition - transform.position);

            // Slerp by speed × deltaTime covers a fraction of the remaining angle each frame; for
            // example, 5 × 0.02 gives 10%.
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, speed * Time.deltaTime);
        }
    }

}//namespace
