/*
 * Serializable event payload with target sun color, threshold color and intensity, defaulting to
 * white, black and 1.
 */
using System;
using UnityEngine;

namespace tormenex.Visuals
{
    [System.Serializable]
    public class SunShaftsSetterEvent : VisualEvent
    {
        [Header("OtherSettings")]
        public Color color = Color.white;
        public Color thresholdColor = Color.black;
        public float intensity = 1;
    }
}
