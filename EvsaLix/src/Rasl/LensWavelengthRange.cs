namespace EvsaLix.Rasl;

/// <summary>
/// Specifies a band of wavelengths for best use of the lens
/// </summary>
/// <threading>Thread-safe</threading>
public enum LensWavelengthRange
{
    /// <summary>
    /// Visible
    /// </summary>
    VIS,

    /// <summary>
    /// Near infrared
    /// </summary>
    NIR,

    /// <summary>
    /// Ultraviolet
    /// </summary>
    UV,

    /// <summary>
    /// Telecom
    /// </summary>
    TEL,
}
