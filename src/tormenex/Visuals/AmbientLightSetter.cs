/*
 * Changes the scene's ambient light colour when an AmbientLightSetterEvent is raised, either at
 * once or by tweening RenderSettings.ambientLight over the event's duration with its ease.
 */
using UnityEngine;
using DG.Tweening;
using tormenex.EventSystem;

namespace tormenex.Visuals
{
    public class AmbientLightSetter : VisualSetter<AmbientLightSetterEvent>
    {
        Camera cam;
        GameObject focus;
        float fogStart;
        float fogEnd = 10.0f;

        protected override void OnVisualSetterEvent(AmbientLightSetterEvent ambientLightSetterEvent)
        {
            if(ambientLightSetterEvent.immediately)
            {
                RenderSettings.ambientLight = ambientLightSetterEvent.ambientColor;
            }
            else
            {
                // The getter reads the current ambient colour when the tween starts, so the fade
                // begins from whatever colour is live then, not from a stored one.
                DOTween.To(()=> RenderSettings.ambientLight, x=> RenderSettings.ambientLight = x,
                    ambientLightSetterEvent.ambientColor, ambientLightSetterEvent.tweenDuration)
                    .SetEase(ambientLightSetterEvent.easeType);
            }
        }
    }

    [System.Serializable]
    public class AmbientLightSetterEvent : VisualEvent
    {
        [Header("OtherSettings")]
        public Color ambientColor = new Color();
    }
}
