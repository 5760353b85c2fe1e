namespace EvsaLix.Diagnostics;

/// <summary>
/// The Log Levels
/// </summary>
public enum AppLogLevel
{
    /// <summary>
    /// The verbose
    /// </summary>
    Verbose = 0,

    /// <summary>
    /// The debug
    /// </summary>
    Debug = 1,

    /// <summary>
    /// The information
    /// </summary>
    Information = 2,

    /// <summary>
    /// The warning
    /// </summary>
    Warning = 3,

    /// <summary>
    /// The error
    /// </summary>
    Error = 4,

    /// <summary>
    /// The fatal
    /// </summary>
    Fatal = 5,
}
