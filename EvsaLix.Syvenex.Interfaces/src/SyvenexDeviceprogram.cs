/*
 * Lists two device programs, which ToProgramNumber maps to 0 and 1.
 */
using JetBrains.Annotations;

namespace EvsaLix.Syvenex.Interfaces
{
    [PublicAPI]
    public enum SyvenexDeviceProgram
    {
        CalibrateRail,
        CalibrateAttenuator
    }
}
