/*
 * Feeds FxPro bloom, depth-of-field, lens dirt and vignetting settings from a FxProSetterEvent.
 * Immediate events write every value and then call Init(false) once. Tweened events animate each
 * value separately and rely on the vignetting tween's update callback to call Init(false). Events
 * that arrive while the FxPro component is disabled are dropped rather than stored, so enabling it
 * later keeps its old settings.
 */
using UnityEngine;
using DG.Tweening;
using tormenex.EventSystem;

namespace tormenex.Visuals
{
    [RequireComponent(typeof(FxPro))]
    public class FxProSetter : VisualSetter<FxProSetterEvent>
    {
        FxPro fxPro;

        protected override void OnVisualSetterEvent(FxProSetterEvent fxProSetterEvent)
        {
            // The check runs only when an event arrives, so tweens already running keep going if
            // the component is disabled mid-tween.
            if(!fxPro.enabled) { return; }

            if (fxProSetterEvent.immediately)
            {
                fxPro.BloomParams.BloomTint = fxProSetterEvent.bloomTint;
                fxPro.BloomParams.BloomThreshold = fxProSetterEvent.bloomThreshold;
                fxPro.BloomParams.BloomIntensity = fxProSetterEvent.bloomIntensity;
                fxPro.BloomParams.BloomSoftness = fxProSetterEvent.bloomSoftness;
                // dOFStrength is written to DOFBlurSize; the event's field names differ from
                // FxPro's.
                fxPro.DOFParams.FocalLengthMultiplier = fxProSetterEvent.focalLengthMultiplier;
                fxPro.DOFParams.DOFBlurSize = fxProSetterEvent.dOFStrength;
                fxPro.LensDirtIntensity = fxProSetterEvent.lensDirt;
                fxPro.VignettingIntensity = fxProSetterEvent.vignetting;
                // Called once after all eight assignments, so it sees the full new set of values.
                fxPro.Init(false);
            }
            else
            {
                // This is a colour tween: DOTween interpolates each RGBA channel, so white to
                // black passes grey (0.5, 0.5, 0.5) halfway with Ease.Linear.
                DOTween.To(()=> fxPro.BloomParams.BloomTint, x => fxPro.BloomParams.BloomTint = x,
                    fxProSetterEvent.bloomTint, fxProSetterEvent.tweenDuration)
                    .SetEase(fxProSetterEvent.easeType);

                DOTween.To(()=> fxPro.BloomParams.BloomThreshold, x => fxPro.BloomParams.BloomThreshold = x,
                    fxProSetterEvent.bloomThreshold, fxProSetterEvent.tweenDuration)
                    .SetEase(fxProSetterEvent.easeType);

                DOTween.To(()=> fxPro.BloomParams.BloomIntensity, x => fxPro.BloomParams.BloomIntensity = x,
                    fxProSetterEvent.bloomIntensity, fxProSetterEvent.tweenDuration)
                    .SetEase(fxProSetterEvent.easeType);

                DOTween.To(()=> fxPro.BloomParams.BloomSoftness, x => fxPro.BloomParams.BloomSoftness = x,
                    fxProSetterEvent.bloomSoftness, fxProSetterEvent.tweenDuration)
                    .SetEase(fxProSetterEvent.easeType);

                DOTween.To(()=> fxPro.DOFParams.FocalLengthMultiplier, x => fxPro.DOFParams.FocalLengthMultiplier = x,
                    fxProSetterEvent.focalLengthMultiplier, fxProSetterEvent.tweenDuration)
                    .SetEase(fxProSetterEvent.easeType);

                DOTween.To(()=> fxPro.DOFParams.DOFBlurSize, x => fxPro.DOFParams.DOFBlurSize = x,
                    fxProSetterEvent.dOFStrength, fxProSetterEvent.tweenDuration)
                    .SetEase(fxProSetterEvent.easeType);

                // Lens dirt and vignetting are top-level FxPro fields, unlike the bloom and DOF
                // values, which are set through BloomParams and DOFParams.
                DOTween.To(()=> fxPro.LensDirtIntensity, x => fxPro.LensDirtIntensity = x,
                    fxProSetterEvent.lensDirt, fxProSetterEvent.tweenDuration)
                    .SetEase(fxProSetterEvent.easeType);

                // Only this last tween calls Init on each update, after the others have written
                // their values in the same frame. The other tweens share its duration and rely on
                // these calls to apply their values, their final ones too.
                DOTween.To(()=> fxPro.VignettingIntensity, x => fxPro.VignettingIntensity = x,
                    fxProSetterEvent.vignetting, fxProSetterEvent.tweenDuration)
                    .SetEase(fxProSetterEvent.easeType)
                    .OnUpdate(()=>fxPro.Init(false)); // update FxPro
            }
        }

        protected override void Awake()
        {
            // Fetched before base.Awake registers the handler; RequireComponent ensures
            // GetComponent finds an FxPro.
            fxPro = this.GetComponent<FxPro>();
            base.Awake();
        }
    }

    [System.Serializable]
    public class FxProSetterEvent : VisualEvent
    {
        /// <summary>
        /// vignetting sits above the headers, so it shows first in the inspector, outside any
        /// group.
        /// </summary>
        public float vignetting = 0.0f;

        [Header("Bloom Settings")]
        public Color bloomTint = Color.white;
        public float bloomThreshold = 0.7f;
        public float bloomIntensity = 1.1f;
        public float bloomSoftness = 3f;

        [Header("Depth Of Field Settings")]
        public float focalLengthMultiplier = 0.5f;
        public float dOFStrength = 0.5f;

        [Header("Other Settings")]
        public float lensDirt = 0.5f;
    }
}
