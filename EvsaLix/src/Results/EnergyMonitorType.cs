namespace EvsaLix.Results;

/// <summary>
/// Energy monitor types
/// </summary>
public enum EnergyMonitorType
{
    /// <summary>
    /// None
    /// </summary>
    NONE = 0,

    /// <summary>
    /// It's an Energy monitor
    /// </summary>
    ENERGY = 1,

    /// <summary>
    /// It's a Power Monitor
    /// </summary>
    POWER = 2,
}
