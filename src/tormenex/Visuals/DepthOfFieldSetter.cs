/*
 * Pushes focal size plus an aperture or smoothness value into whichever depth-of-field effects sit
 * on this object: the legacy DepthOfFieldDeprecated, the newer DepthOfField, or both. Each effect
 * is updated in its own null-checked block, so a missing component is skipped. The setter also
 * listens for CameraFocusEvent and points each present effect at the focus object's transform.
 * Awake looks up both components before base.Awake registers the visual handler, and OnDestroy
 * removes the focus listener before the base removes the other one.
 */
using UnityEngine;
using DG.Tweening;

using tormenex.EventSystem;
using UnityStandardAssets.ImageEffects;

namespace tormenex.Visuals
{
    public class DepthOfFieldSetter : VisualSetter<DepthOfFieldSetterEvent>
    {
        DepthOfFieldDeprecated depthOfFieldDeprecated = null;
        DepthOfField depthOfField = null;

        /// <summary>
        /// Last focus object received; it is used only to hand its transform to the effects.
        /// </summary>
        GameObject focus;

        /// <summary>
        /// focalSize feeds both effects, while smoothnessDepr applies only to the legacy one and
        /// apertureNew only to the new one.
        /// </summary>
        protected override void OnVisualSetterEvent(DepthOfFieldSetterEvent depthOfFieldSetterEvent)
        {
            //old
            if(depthOfFieldDeprecated != null)
            {
                if(depthOfFieldSetterEvent.immediately)
                {
                    depthOfFieldDeprecated.focalSize = depthOfFieldSetterEvent.focalSize;
                    depthOfFieldDeprecated.smoothness = depthOfFieldSetterEvent.smoothnessDepr;
                }
                else
                {
                    DOTween.To(() => depthOfFieldDeprecated.focalSize, x => depthOfFieldDeprecated.focalSize = x,
                        depthOfFieldSetterEvent.focalSize, depthOfFieldSetterEvent.tweenDuration)
                    .SetEase(depthOfFieldSetterEvent.easeType);
                    DOTween.To(() => depthOfFieldDeprecated.smoothness, x => depthOfFieldDeprecated.smoothness = x,
                        depthOfFieldSetterEvent.smoothnessDepr, depthOfFieldSetterEvent.tweenDuration)
                    .SetEase(depthOfFieldSetterEvent.easeType);
                }
            }
            //new
            if(depthOfField != null)
            {
                if (depthOfFieldSetterEvent.immediately)
                {
                    depthOfField.focalSize = depthOfFieldSetterEvent.focalSize;
                    depthOfField.aperture = depthOfFieldSetterEvent.apertureNew;
                }
                else
                {
                    DOTween.To(() => depthOfField.focalSize, x => depthOfField.focalSize = x,
                        depthOfFieldSetterEvent.focalSize, depthOfFieldSetterEvent.tweenDuration)
                    .SetEase(depthOfFieldSetterEvent.easeType);
                    DOTween.To(() => depthOfField.aperture, x => depthOfField.aperture = x,
                        depthOfFieldSetterEvent.apertureNew, depthOfFieldSetterEvent.tweenDuration)
                    .SetEase(depthOfFieldSetterEvent.easeType);
                }
            }
        }

        private void OnFocusSet(CameraFocusEvent cameraFocusEvent)
        {
            // focusObject must not be null when either effect is present, because its transform is
            // read below.
            focus = cameraFocusEvent.focusObject;

            if (depthOfFieldDeprecated != null)
            {
                depthOfFieldDeprecated.objectFocus = focus.transform;
            }

            if(depthOfField != null)
            {
                depthOfField.focalTransform = focus.transform;
            }
        }

        protected override void Awake()
        {
            // No RequireComponent covers these, so either lookup may return null, which the
            // handlers check.
            depthOfFieldDeprecated = this.GetComponent<DepthOfFieldDeprecated>();
            depthOfField = this.GetComponent<DepthOfField>();

            EventManager.G.AddListener<CameraFocusEvent>(this.OnFocusSet);
            base.Awake();
        }

        protected override void OnDestroy()
        {
            EventManager.G.RemoveListener<CameraFocusEvent>(this.OnFocusSet);
            base.OnDestroy();
        }
    }

    [System.Serializable]
    public class DepthOfFieldSetterEvent : VisualEvent
    {
        [Header("OtherSettings")]
        public float focalSize = 0.73f;
        public float apertureNew = 0.909f;
        public float smoothnessDepr = 1;
    }
}
