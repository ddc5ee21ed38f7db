/*
 * Base for components that react to one VisualEvent type: Awake subscribes OnVisualSetterEvent
 * with EventManager and OnDestroy unsubscribes it, so overrides must call the base methods.
 */
using UnityEngine;
using DG.Tweening;
using tormenex.Util;
using tormenex.EventSystem;

namespace tormenex.Visuals
{
    public abstract class VisualSetter<T> : MonoBehaviour where T : VisualEvent
    {
        // Use this for initialization
        protected virtual void Awake () {

            EventManager.G.AddListener<T>(this.OnVisualSetterEvent);
        }

        protected virtual void OnDestroy()
        {
            EventManager.G.RemoveListener<T>(this.OnVisualSetterEvent);
        }

        protected abstract void OnVisualSetterEvent(T visualSetterEvent);
    }

    public abstract class VisualEvent : EventManager.NoxEvent
    {
        [HideInInspector]
        public bool immediately = false;
        [Header("TweenSettings")]
        public Ease easeType = Ease.Linear;
        public float tweenDuration = 1.0f;
    }
}
