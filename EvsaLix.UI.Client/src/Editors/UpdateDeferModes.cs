/*
 * Bit flags that can be combined with bitwise OR; Never, zero, means no flag is set.
 */
using System;

namespace EvsaLix.UI.Editors
{
    [Flags]
    public enum UpdateDeferModes
    {
        Never = 0,
        EnterPress = 1,
        LostFocus = 2,
        MouseWheel = 4,
        Spin = 8,
        UpOrDown = 16,
        LeftOrRight = 32,
        MouseUp = 64,
        LeftMouseUp = 128,
        RightMouseUp = 256,
        /// <summary>
        /// Sums to 63, so every flag from 1 through 32 is included and the mouse-up flags are not.
        /// </summary>
        Default = LostFocus | EnterPress | UpOrDown | Spin | MouseWheel | LeftOrRight,
        Unset = 597,
    }
}
