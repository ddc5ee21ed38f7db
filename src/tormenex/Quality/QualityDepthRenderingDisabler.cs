/*
 * Turns off depth texture rendering on this camera when the quality level is within whenIn..To
 * inclusive; outside that range the mode is left unchanged.
 */
using UnityEngine;
using tormenex.Util;
using tormenex.EventSystem;

namespace tormenex.Quality
{
    [RequireComponent(typeof(Camera))]
    public class QualityDepthRenderingDisabler : QualityChangeReactor
    {
        Camera camera;

        public int whenIn = 0;
        public int To = 1;

        protected override void Awake()
        {
            // The camera must be fetched before base.Awake, which calls OnQualityChanged at once
            // and uses it.
            this.camera = GetComponent<Camera>();
            base.Awake();
        }

        protected override void OnQualityChanged(int newQualityLevel)
        {
            if (newQualityLevel >= whenIn && newQualityLevel <= To)
            {
                this.camera.depthTextureMode = DepthTextureMode.None;
            }
        }


    }
}
