/*
 * [Flags] lets both errors be set at once: an uncalibrated camera and lens together give 1 | 2 =
 * 3.
 */
using System;

namespace M2.Interfaces.DataSource
{
    [Flags]
    public enum ProCalibrationError
    {
        NONE = 0,
        UNCALIBRATED_PRO_CAMERA = 1,
        UNCALIBRATED_PRO_LENS = 2,
    }
}
