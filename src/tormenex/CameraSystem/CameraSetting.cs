/*
 * Holds the target transforms and smoothing values for the camera. Apply hands the setting to the
 * CameraManager singleton, which reads these fields every frame while the setting is active.
 */
using UnityEngine;
using tormenex.Util;

namespace tormenex.CameraSystem
{
    public class CameraSetting : MonoBehaviour
    {
        public Transform targetPosition;
        public Transform targetLookAt;

        /// <summary>
        /// Used as SmoothDamp smooth times, so larger values slow the camera rather than speed it
        /// up.
        /// </summary>
        public float targetPositionSpeed = 1.0f;
        public float targetPositionMaxSpeed = 10.0f;

        public float targetLookAtSpeed = 1.0f;
        public float targetLookAtMaxSpeed = 10.0f;

        public void Apply(bool immediately)
        {
            Singleton<CameraManager>.G.SetCameraSetting(this, immediately);
        }
    }
}
