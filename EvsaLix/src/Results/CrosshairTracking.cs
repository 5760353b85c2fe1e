namespace EvsaLix.Results;

/// <summary>
/// Crosshair tracking modes
/// </summary>
public enum CrosshairTracking
{
    /// <summary>
    /// Disabled tracking
    /// </summary>
    DISABLED = 0,

    /// <summary>
    /// Track the peak
    /// </summary>
    PEAK,

    /// <summary>
    /// Track to a manually set position
    /// </summary>
    MANUAL,

    /// <summary>
    /// Track to the centroid
    /// </summary>
    CENTROID,
}
