/*
 * Gives the Tracer game its own Level subtype, which adds nothing to the base.
 */
using UnityEngine;
using tormenex.Essentials;

namespace Tracer.Essentials
{
    public class TracerLevel : Level
    {

    }
}
