namespace EvsaLix.Logging;

/// <summary>
/// Controls the mode of the Data Logging engine.
/// </summary>
public enum DataLoggingEngineMode
{
    /// <summary>
    /// The enabled
    /// </summary>
    Enabled,

    /// <summary>
    /// The paused
    /// </summary>
    Paused,
}
