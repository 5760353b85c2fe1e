namespace EvsaLix.Rasl;

/// <summary>
/// Specifies the state of a rail
/// </summary>
/// <threading>Thread-safe</threading>
public enum RailStatus
{
    /// <summary>
    /// The rail status is unknown.
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// Stopped
    /// </summary>
    Stopped = 1,

    /// <summary>
    /// Moving
    /// </summary>
    Moving = 2,
}
