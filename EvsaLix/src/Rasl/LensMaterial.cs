namespace EvsaLix.Rasl;

/// <summary>
/// Specifies a type of lens material
/// </summary>
/// <threading>Thread-safe</threading>
public enum LensMaterial
{
    /// <summary>
    /// Standard borosilicate "optical" glass for the lens
    /// </summary>
    GLAS,

    /// <summary>
    /// High-index Dynasil UV-grade fused silica lens material
    /// </summary>
    UVFS,

    /// <summary>
    /// Schot N-FK5 high-index special dispersion optical glass
    /// </summary>
    NK5,

    /// <summary>
    /// Schot N-BK7 high-index optical glass
    /// </summary>
    BK7,
}
