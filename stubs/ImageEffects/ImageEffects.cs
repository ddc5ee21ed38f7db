// Stand-in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects): Bloom,
// DepthOfFieldDeprecated, DepthOfField and SunShafts as plain components holding the public
// settings the project drives, with Unity-like defaults; nothing is rendered. Written from the
// project's callers and the effects' documented settings.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Bloom : MonoBehaviour
    {
        public float bloomIntensity = 0.5f;
        public float bloomThreshold = 0.5f;
        public Color bloomThresholdColor = Color.white;
    }

    public class DepthOfFieldDeprecated : MonoBehaviour
    {
        public float focalSize = 0.0f;
        public float smoothness = 0.5f;
        public Transform objectFocus = null;
    }

    public class DepthOfField : MonoBehaviour
    {
        public float focalSize = 0.05f;
        public float aperture = 0.5f;
        public Transform focalTransform = null;
    }

    public class SunShafts : MonoBehaviour
    {
        public float sunShaftIntensity = 1.15f;
        public Color sunThreshold = new Color(0.87f, 0.74f, 0.65f);
        public Color sunColor = Color.white;
    }
}
