/*
 * Base for components that adapt to the graphics quality level. Each one subscribes in Awake,
 * reacts at once to the current level, and unsubscribes when destroyed; isActive can mute the
 * reaction.
 */
using UnityEngine;
using tormenex.Util;
using tormenex.EventSystem;

namespace tormenex.Quality
{
    public abstract class QualityChangeReactor : MonoBehaviour
    {
        public bool isActive = true;

        protected virtual void Awake()
        {
            Singleton<EventManager>.G.AddListener<QualityChangeEvent>(OnQualityChangeEvent);
            // Applying the current level right away keeps the reactor correct even if no change
            // event is ever raised.
            OnQualityChangeEvent(new QualityChangeEvent(
                QualitySettings.GetQualityLevel()));

        }

        protected virtual void OnDestroy()
        {
            Singleton<EventManager>.G.RemoveListener<QualityChangeEvent>(OnQualityChangeEvent);
        }

        protected void OnQualityChangeEvent(QualityChangeEvent qualityChangeEvent)
        {
            if(this.isActive)
                OnQualityChanged(qualityChangeEvent.newQualityLevel);
        }

        protected abstract void OnQualityChanged(int newQualityLevel);

    }

}//namespace
