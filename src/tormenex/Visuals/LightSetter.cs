/*
 * Sets the colour, intensity, shadow strength and rotation of the attached light from a
 * LightSetterEvent, either by direct assignment or with four parallel DOTween tweens sharing the
 * event's duration and ease.
 */
using UnityEngine;
using DG.Tweening;

using tormenex.EventSystem;

namespace tormenex.Visuals
{
    [RequireComponent(typeof(Light))]
    public class LightSetter : VisualSetter<LightSetterEvent>
    {
        Light light;

        protected override void OnVisualSetterEvent(LightSetterEvent visualSetterEvent)
        {
            if(visualSetterEvent.immediately)
            {
                light.color = visualSetterEvent.color;
                light.intensity = visualSetterEvent.intensity;
                light.shadowStrength = visualSetterEvent.shadowStrength;
                // rotation holds Euler angles in degrees, converted to a quaternion here.
                light.transform.rotation = Quaternion.Euler(visualSetterEvent.rotation);
            }
            else
            {
                light.DOColor(visualSetterEvent.color, visualSetterEvent.tweenDuration)
                .SetEase(visualSetterEvent.easeType);
                light.DOIntensity(visualSetterEvent.intensity, visualSetterEvent.tweenDuration)
                .SetEase(visualSetterEvent.easeType);
                light.DOShadowStrength(visualSetterEvent.shadowStrength, visualSetterEvent.tweenDuration)
                .SetEase(visualSetterEvent.easeType);
                // DORotate takes the same Euler angles and tweens toward them in DOTween's default
                // fast rotate mode.
                light.transform.DORotate(visualSetterEvent.rotation, visualSetterEvent.tweenDuration)
                .SetEase(visualSetterEvent.easeType);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            light = this.GetComponent<Light>();
        }
    }
}
