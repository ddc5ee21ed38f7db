// Stand-in for the FxPro image effect (global FxPro component, parameter classes in FxProNS):
// it holds the bloom, depth-of-field, lens dirt and vignetting parameters and counts its Init
// calls; there is nothing to render here. Written from the project's callers (FxProSetter) and
// FxPro's documented behaviour.
using System;
using UnityEngine;

namespace FxProNS
{
    [Serializable]
    public class BloomHelperParams
    {
        public Color BloomTint = Color.white;
        public float BloomThreshold = 0.8f;
        public float BloomIntensity = 1.5f;
        public float BloomSoftness = 0.5f;
    }

    [Serializable]
    public class DOFHelperParams
    {
        public float FocalLengthMultiplier = 0.33f;
        public float DOFBlurSize = 1f;
    }
}

public class FxPro : MonoBehaviour
{
    public FxProNS.BloomHelperParams BloomParams = new FxProNS.BloomHelperParams();
    public FxProNS.DOFHelperParams DOFParams = new FxProNS.DOFHelperParams();
    public float LensDirtIntensity = 1f;
    public float VignettingIntensity = 0.5f;

    /// <summary>Applies the parameters; plain here, as nothing is drawn.</summary>
    public void Init(bool searchForNonDepthmapAlphaObjects = true)
    {
    }
}
