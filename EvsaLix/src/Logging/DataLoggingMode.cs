namespace EvsaLix.Logging;

/// <summary>
/// Controls the different modes of the Data Logging features.
/// </summary>
public enum DataLoggingMode
{
    /// <summary>
    /// The off
    /// </summary>
    Off, // OFF

    /// <summary>
    /// The continuous
    /// </summary>
    Continuous, // ON
}
