/*
 * An event carrying the quality level just applied, raised through the EventManager so quality
 * reactors can respond.
 */
using UnityEngine;
using tormenex.EventSystem;

namespace tormenex.Quality
{
    public class QualityChangeEvent : EventManager.NoxEvent
    {
        public int newQualityLevel;

        public QualityChangeEvent(int newQualityLevel)
        {
            this.newQualityLevel = newQualityLevel;
        }

    }

}//namespace
