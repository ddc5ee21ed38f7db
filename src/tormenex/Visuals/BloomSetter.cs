/*
 * Drives the Bloom image effect on the same object from BloomSetterEvent data: intensity,
 * threshold and threshold colour are either assigned at once or each tweened separately with the
 * event's shared duration and ease.
 */
using UnityEngine;
using DG.Tweening;
using UnityStandardAssets.ImageEffects; // Bloom.cs is here
using tormenex.EventSystem;

namespace tormenex.Visuals
{
    [RequireComponent(typeof(Bloom))]
    public class BloomSetter : VisualSetter<BloomSetterEvent>
    {
        Bloom bloom;

        protected override void OnVisualSetterEvent(BloomSetterEvent bloomSetterEvent)
        {
            if (bloomSetterEvent.immediately)
            {
                bloom.bloomIntensity = bloomSetterEvent.intensity;
                bloom.bloomThreshold = bloomSetterEvent.threshold;
                bloom.bloomThresholdColor = bloomSetterEvent.thresholdColor;
            }
            else
            {
                // Three independent tweens run in parallel, and with equal duration and ease they
                // finish together.
                DOTween.To(() => bloom.bloomIntensity, x => bloom.bloomIntensity = x,
                    bloomSetterEvent.intensity, bloomSetterEvent.tweenDuration)
                    .SetEase(bloomSetterEvent.easeType);
                DOTween.To(() => bloom.bloomThreshold, x => bloom.bloomThreshold = x,
                    bloomSetterEvent.threshold, bloomSetterEvent.tweenDuration)
                    .SetEase(bloomSetterEvent.easeType);
                DOTween.To(() => bloom.bloomThresholdColor, x => bloom.bloomThresholdColor = x,
                    bloomSetterEvent.thresholdColor, bloomSetterEvent.tweenDuration)
                    .SetEase(bloomSetterEvent.easeType);
            }
        }

        protected override void Awake()
        {
            // The component is fetched before base.Awake registers the listener, so any event
            // handled afterwards finds bloom set; RequireComponent ensures GetComponent finds one.
            bloom = this.GetComponent<Bloom>();
            base.Awake();
        }
    }

    [System.Serializable]
    public class BloomSetterEvent : VisualEvent
    {
        [Header("OtherSettings")]
        public float intensity = 0.7f;
        public float threshold = 0.5f;
        public Color thresholdColor = Color.white;
    }
}
