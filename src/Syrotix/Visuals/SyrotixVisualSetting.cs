/*
 * A serializable visual preset that, when applied, sends five setter events through the global
 * EventManager: one each for materials, FX Pro, fog, camera visuals and ambient light. Each event
 * is told whether to apply at once. When global tweening is on, each event also gets this
 * setting's ease and duration, which replace its own.
 */
using UnityEngine;

using tormenex.Visuals;


namespace Syrotix.Visuals
{
    [System.Serializable]
    public class SyrotixVisualSetting : VisualSetting
    {
        [Header("GlobalTweenSettings")]
        public bool useGlobalTweening = true;

        /// <summary>
        /// Used only when useGlobalTweening is true.
        /// </summary>
        public DG.Tweening.Ease easeType = DG.Tweening.Ease.InOutSine;
        public float tweenDuration = 3.0f;

        [Header("Setters")]

        [SerializeField]
        public MaterialSetterEvent materialSetterEvent = new MaterialSetterEvent();

        [SerializeField]
        public FxProSetterEvent fxProSetterEvent = new FxProSetterEvent();

        [SerializeField]
        public FogSetterEvent fogSetterEvent = new FogSetterEvent();

        [SerializeField]
        public CameraVisualSetterEvent cameraVisualSetterEvent = new CameraVisualSetterEvent();

        [SerializeField]
        public AmbientLightSetterEvent ambientLightSetterEvent = new AmbientLightSetterEvent();


        /// <summary>
        /// The immediately flag is copied into every event, whether or not global tweening is on.
        /// </summary>
        public override void ApplySetting(bool immediately)
        {
            // -- background tweener
            materialSetterEvent.immediately = immediately;
            // With global tweening off, each event keeps its own ease and duration.
            if (useGlobalTweening)
            {
                materialSetterEvent.easeType = easeType;
                materialSetterEvent.tweenDuration = tweenDuration;
            }
            // The events are raised in a fixed order: materials, FX Pro, fog, camera, then ambient
            // light. Each event object is reused, so its fields keep the values from the last
            // apply.
            tormenex.Util.Singleton<tormenex.EventSystem.EventManager>.G.Raise(materialSetterEvent);
            
            // -- FX Pro Tweener
            fxProSetterEvent.immediately = immediately;
            if (useGlobalTweening)
            {
                fxProSetterEvent.easeType = easeType;
                fxProSetterEvent.tweenDuration = tweenDuration;
            }
            tormenex.Util.Singleton<tormenex.EventSystem.EventManager>.G.Raise(fxProSetterEvent);
            
            // -- Fog Tweener
            fogSetterEvent.immediately = immediately;
            if (useGlobalTweening)
            {
                fogSetterEvent.easeType = easeType;
                fogSetterEvent.tweenDuration = tweenDuration;
            }
            tormenex.Util.Singleton<tormenex.EventSystem.EventManager>.G.Raise(fogSetterEvent);
            
            // -- Camera Visual Tweener
            cameraVisualSetterEvent.immediately = immediately;
            if (useGlobalTweening)
            {
                cameraVisualSetterEvent.easeType = easeType;
                cameraVisualSetterEvent.tweenDuration = tweenDuration;
            }
            tormenex.Util.Singleton<tormenex.EventSystem.EventManager>.G.Raise(cameraVisualSetterEvent);

            ambientLightSetterEvent.immediately = immediately;
            if (useGlobalTweening)
            {
                ambientLightSetterEvent.easeType = easeType;
                ambientLightSetterEvent.tweenDuration = tweenDuration;
            }
            tormenex.Util.Singleton<tormenex.EventSystem.EventManager>.G.Raise(ambientLightSetterEvent);

            
        }
    }
}
