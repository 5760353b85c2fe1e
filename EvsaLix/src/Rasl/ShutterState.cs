namespace EvsaLix.Rasl;

/// <summary>
/// Specifies the state of a Rasl shutter.
/// </summary>
/// <threading>Thread-safe</threading>
public enum ShutterState
{
    /// <summary>
    /// The beam shutter state is unknown.
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// The beam shutter state is open.
    /// </summary>
    Open = 1,

    /// <summary>
    /// The beam shutter state is opening.
    /// </summary>
    Opening = 2,

    /// <summary>
    /// The beam shutter state is closed.
    /// </summary>
    Closed = 3,

    /// <summary>
    /// The beam shutter state is closing.
    /// </summary>
    Closing = 4,
}
