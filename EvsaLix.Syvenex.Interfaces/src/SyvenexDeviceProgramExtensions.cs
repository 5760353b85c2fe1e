using System;
using JetBrains.Annotations;

namespace EvsaLix.Syvenex.Interfaces
{
    [PublicAPI]
    public static class SyvenexDeviceProgramExtensions
    {
        /// <summary>
        /// Converts an <see cref="SyvenexDeviceProgram"/> to an integer as expected by the device as the first parameter to RP
        /// </summary> />
        public static int ToProgramNumber(this SyvenexDeviceProgram program)
        {
            // Only the two calibration programs have a device program number; any other value
            // throws, so a new enum member needs a case here.
            return program switch
            {
                SyvenexDeviceProgram.CalibrateRail => 0,
                SyvenexDeviceProgram.CalibrateAttenuator => 1,
                _ => throw new ArgumentOutOfRangeException(nameof(program), program, null)
            };
        }
    }
}
