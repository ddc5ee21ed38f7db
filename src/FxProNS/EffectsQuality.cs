/*
 * Four quality tiers ordered from High (zero) down to Fastest (three).
 */
using UnityEngine;

namespace FxProNS
{
    public enum EffectsQuality
    {
        High,
        Normal,
        Fast,
        Fastest
    }
}
