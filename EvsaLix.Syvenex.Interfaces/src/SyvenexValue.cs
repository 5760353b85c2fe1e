namespace EvsaLix.Syvenex.Interfaces
{
    /// <summary>
    /// Enum of predefined values for an Syvenex controller
    /// </summary>
    public enum SyvenexValue
    {
        /// <summary>
        /// The values are named settings, not variable numbers, so their numeric values are not
        /// sent to the device.
        /// </summary>
        ShutterOnBoot,
        Shutter,
        LimitErrors,
        RailPolarity,
        AttenuatorPolarity,
        RailMotorStatus,
        AttenuatorMotorStatus,
        MotorPower,
        RailPosition,
        AttenuatorPosition
    }
}
