using JetBrains.Annotations;

namespace EvsaLix.Syvenex.Interfaces
{
    /// <summary>
    /// Enum for the commands that can be sent to an Syvenex device, list copied from MMCUsermanual
    /// </summary>
    [PublicAPI]
    public enum SyvenexCommand
    {
        /// <summary>
        /// Members are matched by name, not by numeric value, so reordering them does not change
        /// the device protocol.
        /// </summary>
        Abort,
        StopRail,
        StopAttenuator,
        GoToNearRailLimit,
        GoToFarRailLimit,
        GoToNearAttenuatorLimit,
        GoToFarAttenuatorLimit,
        MoveRail,
        MoveAttenuator,
        Store,
        EnableDisableY
    }
}
