/*
 * Asset-backed lookup from shader name to the lists of float, int and color property names that
 * MaterialSetter copies between materials. ShaderMappingContainer is a ScriptableObject holding a
 * serializable UDictionary keyed by shader name, and each ShaderMapping groups three lists of
 * classes holding one property name each.
 */
using System.Collections.Generic;
using UnityEngine;
using AdvancedInspector;

namespace tormenex.Visuals
{
    [System.Serializable]
    public class ShaderMappingContainer : ScriptableObject
    {
        [System.Serializable]
        public class ShaderMappingDictionary : UDictionary<string, ShaderMapping> {}
        [Inspect]
        public ShaderMappingDictionary shaderMappings = new ShaderMappingDictionary();
    }

    [System.Serializable]
    public class ShaderMapping
    {
        /// <summary>
        /// Each list is walked in full during a copy; an empty list copies nothing of that kind.
        /// </summary>
        public List<FloatMapping> floatMappings = new List<FloatMapping>();
        public List<IntMapping> intMappings = new List<IntMapping>();
        public List<ColorMapping> colorMappings = new List<ColorMapping>();
    }

    [System.Serializable]
    public class FloatMapping
    {
        public string materialProperty;
    }

    [System.Serializable]
    public class IntMapping
    {
        public string materialProperty;
    }

    [System.Serializable]
    public class ColorMapping
    {
        public string materialProperty;
    }

}
