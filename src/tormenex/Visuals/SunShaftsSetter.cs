/*
 * Applies a SunShaftsSetterEvent to the sun shafts image effect on the same object, setting
 * intensity, threshold color and sun color at once or tweening all three with DOTween. Awake
 * caches the component before calling base.Awake, so the reference already exists during base
 * setup.
 */
using DG.Tweening;
using UnityEngine;

namespace tormenex.Visuals
{
    [RequireComponent(typeof(UnityStandardAssets.ImageEffects.SunShafts))]
    public class SunShaftsSetter : VisualSetter<SunShaftsSetterEvent>
    {
        UnityStandardAssets.ImageEffects.SunShafts sunShafts;


        /// <summary>
        /// The three tweens run independently but share duration and ease, so they finish together;
        /// each getter reads the field's current value as the start point.
        /// </summary>
        protected override void OnVisualSetterEvent(SunShaftsSetterEvent sunShaftsSetterEvent)
        {
            if (sunShaftsSetterEvent.immediately)
            {
                this.sunShafts.sunShaftIntensity = sunShaftsSetterEvent.intensity;
                this.sunShafts.sunThreshold = sunShaftsSetterEvent.thresholdColor;
                this.sunShafts.sunColor = sunShaftsSetterEvent.color;
            }
            else
            {
                DOTween.To(() => this.sunShafts.sunShaftIntensity, x => this.sunShafts.sunShaftIntensity = x, 
                    sunShaftsSetterEvent.intensity, sunShaftsSetterEvent.tweenDuration).SetEase(sunShaftsSetterEvent.easeType);

                DOTween.To(() => this.sunShafts.sunThreshold, x => this.sunShafts.sunThreshold = x,
                    sunShaftsSetterEvent.thresholdColor, sunShaftsSetterEvent.tweenDuration).SetEase(sunShaftsSetterEvent.easeType);

                DOTween.To(() => this.sunShafts.sunColor, x => this.sunShafts.sunColor = x,
                    sunShaftsSetterEvent.color, sunShaftsSetterEvent.tweenDuration).SetEase(sunShaftsSetterEvent.easeType);
            }
        }

        protected override void Awake()
        {
            this.sunShafts = this.GetComponent<UnityStandardAssets.ImageEffects.SunShafts>();
            base.Awake();
        }
    }
}
