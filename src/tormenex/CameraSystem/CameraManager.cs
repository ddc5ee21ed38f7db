/*
 * Moves a camera toward the active CameraSetting. Each frame it eases position and look-at point
 * toward that setting's transforms with SmoothDamp, then lets every attached module process the
 * camera. Modules are initialized in Start and processed after the camera has moved in each
 * Update. The very first setting assigned is applied at once.
 */
using UnityEngine;
using tormenex.Util;
using tormenex.Essentials;

namespace tormenex.CameraSystem
{
    [RequireComponent(typeof(Camera))]
    public class CameraManager : Singleton<CameraManager>
    {
        private Camera _camera;
        public CameraModule[] cameraModules;

        private CameraSetting cameraSetting;
        /// <summary>
        /// SmoothDamp carries this velocity between frames. Switching settings keeps it, so the
        /// camera turns toward a new target without a jolt.
        /// </summary>
        private Vector3 currentVelocity = Vector3.zero;

        /// <summary>
        /// The look-at point is smoothed on its own, so rotation eases too instead of snapping to
        /// the new target.
        /// </summary>
        private Vector3 lookAtPosition = Vector3.zero;
        private Vector3 currentLookAtPositionVelocity = Vector3.zero;

        public override void Awake()
        {
            base.Awake();
            _camera = GetComponent<Camera>();
        }

        public CameraSetting GetCameraSetting()
        {
            return this.cameraSetting;
        }

        public void SetCameraSetting(CameraSetting cameraSetting, bool immediately)
        {
            // With no previous setting there is nothing to glide from, so the first assignment is
            // forced to jump.
            if(this.cameraSetting == null)
            {
                immediately = true;
            }

            this.cameraSetting = cameraSetting;
            
            if(immediately)
            {
                transform.position = this.cameraSetting.targetPosition.position;
                lookAtPosition = this.cameraSetting.targetLookAt.position;
                transform.LookAt(lookAtPosition);
            }
        }

        void Update()
        {
            if(cameraSetting != null)
            {
                // targetPositionSpeed is passed as SmoothDamp's smooth time, so a larger value
                // means a slower approach. targetPositionMaxSpeed caps the speed.
                transform.position = Vector3.SmoothDamp(transform.position, cameraSetting.targetPosition.position, ref currentVelocity, cameraSetting.targetPositionSpeed, cameraSetting.targetPositionMaxSpeed, Time.deltaTime);
            }

            if(cameraSetting != null)
            {
                lookAtPosition = Vector3.SmoothDamp(lookAtPosition, cameraSetting.targetLookAt.position, ref currentLookAtPositionVelocity, cameraSetting.targetLookAtSpeed, cameraSetting.targetLookAtMaxSpeed, Time.deltaTime);
                // Aims after moving, so the view uses this frame's position.
                transform.LookAt(lookAtPosition);
            }

            // Runs whether or not a setting is assigned.
            for (int a = 0; a < cameraModules.Length; a++)
            {
                cameraModules[a].Process(_camera);
            }
        }

        /// <summary>
        /// Start runs after Awake, so _camera is set before modules receive it.
        /// </summary>
        private void Start()
        {
            for (int a = 0; a < cameraModules.Length; a++)
            {
                cameraModules[a].Initialize(_camera);
            }
        }
    }

    public abstract class CameraModule : MonoBehaviour
    {
        public abstract void Initialize(Camera cam);
        public abstract void Process(Camera cam);
    }
}
