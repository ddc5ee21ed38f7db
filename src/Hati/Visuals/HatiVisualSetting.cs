/*
 * Applies a visual look by raising seven setter events through the shared event manager, one after
 * another in a fixed order: material, bloom, depth of field, light, fog, camera, then ambient
 * light. Each event is a serialized field that keeps its own values between calls, and
 * ApplySetting changes those fields in place before raising the event. A global easing and
 * duration can replace the per-event tween values.
 */
using System;
using UnityEngine;
using tormenex.Visuals;
using tormenex.Util;
using tormenex.EventSystem;
using DG.Tweening;

namespace Hati.Visuals
{
    [System.Serializable]
    public class HatiVisualSetting : VisualSetting
    {
        /// <summary>
        /// When true, ApplySetting writes easeType and tweenDuration into every event, replacing
        /// whatever each event held. When false, each event tweens with its own stored values.
        /// </summary>
        [Header("GlobalTweenSettings")]
        public bool useGlobalTweening = true;
        public Ease easeType = Ease.InOutQuad;
        /// <summary>
        /// Only reaches the events when useGlobalTweening is true.
        /// </summary>
        public float tweenDuration = 3.0f;

        [Header("Setters")]

        [SerializeField]
        public MaterialSetterEvent materialSetterEvent = new MaterialSetterEvent();

        [SerializeField]
        public BloomSetterEvent bloomSetterEvent = new BloomSetterEvent();

        [SerializeField]
        public DepthOfFieldSetterEvent depthOfFieldSetterEvent = new DepthOfFieldSetterEvent();

        [SerializeField]
        public LightSetterEvent lightSetterEvent = new LightSetterEvent();

        [SerializeField]
        public FogSetterEvent fogSetterEvent = new FogSetterEvent();

        [SerializeField]
        public CameraVisualSetterEvent cameraVisualSetterEvent = new CameraVisualSetterEvent();

        [SerializeField]
        public AmbientLightSetterEvent ambientLightSetterEvent = new AmbientLightSetterEvent();



        /// <summary>
        /// The immediately flag is copied into every event, whether or not global tweening is on.
        /// The tween overrides are written into the stored event objects, so after one call with
        /// useGlobalTweening true, the events keep the global ease and duration even if the flag is
        /// later turned off. Each block sets its fields before its Raise, so listeners see the
        /// values of this call.
        /// </summary>
        public override void ApplySetting(bool immediately)
        {
            materialSetterEvent.immediately = immediately;
            if (useGlobalTweening)
            {
                materialSetterEvent.easeType = easeType;
                materialSetterEvent.tweenDuration = tweenDuration;
            }
            // Listeners run in raise order: material first, ambient light last.
            Singleton<EventManager>.G.Raise(materialSetterEvent);

            bloomSetterEvent.immediately = immediately;
            if (useGlobalTweening)
            {
                bloomSetterEvent.easeType = easeType;
                bloomSetterEvent.tweenDuration = tweenDuration;
            }
            Singleton<EventManager>.G.Raise(bloomSetterEvent);

            depthOfFieldSetterEvent.immediately = immediately;
            if (useGlobalTweening)
            {
                depthOfFieldSetterEvent.easeType = easeType;
                depthOfFieldSetterEvent.tweenDuration = tweenDuration;
            }
            Singleton<EventManager>.G.Raise(depthOfFieldSetterEvent);

            lightSetterEvent.immediately = immediately;
            if (useGlobalTweening)
            {
                lightSetterEvent.easeType = easeType;
                lightSetterEvent.tweenDuration = tweenDuration;
            }
            Singleton<EventManager>.G.Raise(lightSetterEvent);

            fogSetterEvent.immediately = immediately;
            if (useGlobalTweening)
            {
                fogSetterEvent.easeType = easeType;
                fogSetterEvent.tweenDuration = tweenDuration;
            }
            Singleton<EventManager>.G.Raise(fogSetterEvent);

            cameraVisualSetterEvent.immediately = immediately;
            if (useGlobalTweening)
            {
                cameraVisualSetterEvent.easeType = easeType;
                cameraVisualSetterEvent.tweenDuration = tweenDuration;
            }
            Singleton<EventManager>.G.Raise(cameraVisualSetterEvent);

            ambientLightSetterEvent.immediately = immediately;
            if (useGlobalTweening)
            {
                ambientLightSetterEvent.easeType = easeType;
                ambientLightSetterEvent.tweenDuration = tweenDuration;
            }
            // The last of the seven events. Any new setter event needs the same three steps: copy
            // immediately, apply the optional override, then raise.
            Singleton<EventManager>.G.Raise(ambientLightSetterEvent);
        }
    }
}
