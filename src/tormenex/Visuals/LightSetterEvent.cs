/*
 * Serializable event payload adding light rotation, intensity, color and shadow strength,
 * defaulting to forward, 1, white and 1.
 */
using System;
using UnityEngine;

namespace tormenex.Visuals
{
    [System.Serializable]
    public class LightSetterEvent : VisualEvent
    {
        [Header("OtherSettings")]
        public Vector3 rotation = Vector3.forward;
        public float intensity = 1;
        public Color color = Color.white;
        public float shadowStrength = 1;
    }
}
