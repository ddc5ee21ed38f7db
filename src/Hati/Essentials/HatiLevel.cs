/*
 * Hati-specific level type that adds nothing to the inherited Level.
 */
using UnityEngine;

using tormenex.Essentials;
namespace Hati.Essentials
{
    public class HatiLevel : Level
    {
    }
}
