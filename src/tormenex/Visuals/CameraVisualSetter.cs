/*
 * Sets the attached camera's background colour and field of view from a CameraVisualSetterEvent,
 * assigning both at once when immediately is set or otherwise tweening them in parallel over the
 * event's duration and ease.
 */
using UnityEngine;
using DG.Tweening;
using tormenex.EventSystem;

namespace tormenex.Visuals
{
    [RequireComponent(typeof(Camera))]
    public class CameraVisualSetter : VisualSetter<CameraVisualSetterEvent>
    {
        Camera cam;

        protected override void OnVisualSetterEvent(CameraVisualSetterEvent cameraVisualSetterEvent)
        {
            if(cameraVisualSetterEvent.immediately)
            {
                cam.backgroundColor = cameraVisualSetterEvent.clearColor;
                cam.fieldOfView = cameraVisualSetterEvent.fieldOfView;
            }
            else
            {
                cam.DOColor(cameraVisualSetterEvent.clearColor, cameraVisualSetterEvent.tweenDuration)
                .SetEase(cameraVisualSetterEvent.easeType);
                // Example: a field of view of 60 tweened to the default 25 over 1 s with
                // Ease.Linear reads 42.5 at 0.5 s.
                DOTween.To(()=> cam.fieldOfView, x=> cam.fieldOfView = x,
                    cameraVisualSetterEvent.fieldOfView, cameraVisualSetterEvent.tweenDuration)
                .SetEase(cameraVisualSetterEvent.easeType);
            }
        }

        protected override void Awake()
        {
            // Fetched before base.Awake registers the handler that reads cam.
            cam = this.GetComponent<Camera>();
            base.Awake();
        }
    }

    [System.Serializable]
    public class CameraVisualSetterEvent : VisualEvent
    {
        [Header("OtherSettings")]
        public Color clearColor = Color.white;
        public float fieldOfView = 25;
    }
}
