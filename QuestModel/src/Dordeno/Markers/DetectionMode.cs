/*
 * Bit flags: Positive | Negative gives 3, which selects both detection modes at once.
 */
using System;

namespace Dordeno.Markers
{
    [Flags]
    public enum DetectionMode
    {
        None        = 0,
        Positive    = 0x1,
        Negative    = 0x2
    }
}
