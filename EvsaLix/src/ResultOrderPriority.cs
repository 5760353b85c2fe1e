namespace EvsaLix;

/// <summary>
/// Prioritizes the results order.
/// </summary>
public enum ResultOrderPriority
{
    /// <summary>
    /// Order by Aperture
    /// </summary>
    ByAperture,

    /// <summary>
    /// Order by axis
    /// </summary>
    ByAxis,
}
