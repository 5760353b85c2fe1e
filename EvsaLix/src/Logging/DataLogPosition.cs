namespace EvsaLix.Logging;

/// <summary>
/// The data log position
/// </summary>
public enum DataLogPosition
{
    /// <summary>
    /// The middle
    /// </summary>
    Middle,

    /// <summary>
    /// The first
    /// </summary>
    First,

    /// <summary>
    /// The last
    /// </summary>
    Last,
}
