/*
 * Keeps fog relative to a focus object. FogSetterEvent sets the fog colour directly or by tween,
 * but its start and end distances go into local fields. Update then copies those fields into
 * RenderSettings every frame, offset by the camera's distance to the last CameraFocusEvent target.
 * Without a focus, the stored distances are used unchanged.
 */
using UnityEngine;
using DG.Tweening;
using tormenex.EventSystem;

namespace tormenex.Visuals
{
    [RequireComponent(typeof(Camera))]
    public class FogSetter : VisualSetter<FogSetterEvent>
    {
        Camera cam;
        GameObject focus;
        float fogStart;
        float fogEnd = 10.0f;

        protected override void OnVisualSetterEvent(FogSetterEvent fogSetterEvent)
        {
            if(fogSetterEvent.immediately)
            {
                RenderSettings.fogColor = fogSetterEvent.fogColor;
                // Only the local fields change here; RenderSettings picks them up on the next
                // Update.
                fogStart = fogSetterEvent.fogStart;
                fogEnd = fogSetterEvent.fogEnd;
            }
            else
            {
                DOTween.To(()=> RenderSettings.fogColor, x=> RenderSettings.fogColor = x,
                    fogSetterEvent.fogColor, fogSetterEvent.tweenDuration)
                    .SetEase(fogSetterEvent.easeType);
                // Tweening the fields rather than RenderSettings lets Update add the focus offset
                // on top while the tween runs.
                DOTween.To(()=> fogStart, x=> fogStart = x,
                    fogSetterEvent.fogStart, fogSetterEvent.tweenDuration)
                .SetEase(fogSetterEvent.easeType);
                DOTween.To(()=> fogEnd, x=> fogEnd = x,
                    fogSetterEvent.fogEnd, fogSetterEvent.tweenDuration)
                .SetEase(fogSetterEvent.easeType);
            }
        }

        protected override void Awake()
        {
            cam = this.GetComponent<Camera>();

            EventManager.G.AddListener<CameraFocusEvent>(this.OnFocusSet);
            base.Awake();
        }

        protected override void OnDestroy()
        {
            EventManager.G.RemoveListener<CameraFocusEvent>(this.OnFocusSet);
            base.OnDestroy();
        }

        private void OnFocusSet(CameraFocusEvent cameraFocusEvent)
        {
            focus = cameraFocusEvent.focusObject;
        }
        void Update () {
            // This is also true when the focus object has been destroyed, since Unity's overloaded
            // null check covers that case.
            if(focus == null)
            {
                RenderSettings.fogStartDistance = fogStart;
                RenderSettings.fogEndDistance = fogEnd;
            }
            else
            {
                // Example: fogStart 2, fogEnd 35 and a focus 10 units away give fog from 12 to 45.
                float dist = Vector3.Distance(cam.transform.position, focus.transform.position);
                RenderSettings.fogStartDistance = fogStart + dist;
                RenderSettings.fogEndDistance = fogEnd + dist;
            }
        }
    }

    [System.Serializable]
    public class FogSetterEvent : VisualEvent
    {
        [Header("OtherSettings")]
        public Color fogColor = Color.white;
        public float fogStart = 2.0f;
        public float fogEnd = 35.0f;
        public float aa = 1;
    }
}
