namespace EvsaLix.Rasl;

/// <summary>
/// Specifies the state of an attenuator
/// </summary>
/// <threading>Thread-safe</threading>
public enum AttenuatorStatus
{
    /// <summary>
    /// The attenuator status is unknown.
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
