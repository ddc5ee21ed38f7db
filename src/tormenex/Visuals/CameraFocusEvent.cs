/*
 * Event carrying the GameObject to focus on; DepthOfFieldSetter and FogSetter listen for it, and
 * focusObject is hidden from the inspector.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Assertions;

using tormenex.EventSystem;
using tormenex.Util;

namespace tormenex.Visuals
{
    [System.Serializable]
    public class CameraFocusEvent : EventManager.NoxEvent
    {
        [HideInInspector]
        public GameObject focusObject;
        public float strengthX = 1;
        public float strengthY = 1;
    }
}
