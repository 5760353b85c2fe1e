/*
 * Bit flags for frame problems that can be combined; GOOD is 0, meaning no flag is set, and BRIGHT
 * with MISALIGNED gives 2 | 16 = 18.
 */
using System;

namespace M2.Interfaces.ResultEngine
{
    [Flags]
    public enum FrameStatus
    {
        GOOD            = 0,
        UNKNOWN         = 1 << 0,
        BRIGHT          = 1 << 1,
        DIM             = 1 << 2,
        BIG             = 1 << 3,
        MISALIGNED      = 1 << 4,
        SMALL           = 1 << 5,
        NOT_ULTRACALED  = 1 << 6
    }
}
