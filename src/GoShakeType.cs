/*
 * Combinable bit flags, so Position plus Eulers gives the value 5.
 */
using System;

[Flags]
public enum GoShakeType
{
    Position = 0x01,
    Scale = 0x02,
    Eulers = 0x04
}
