/*
 * Serializable event payload listing the materials whose property values are copied, index by
 * index, onto a renderer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace tormenex.Visuals
{
    [System.Serializable]
    public class MaterialSetterEvent : VisualEvent
    {
        [Header("OtherSettings")]
        [SerializeField]
        public List<Material> materials = new List<Material>();
    }
}
