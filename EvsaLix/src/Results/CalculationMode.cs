namespace EvsaLix.Results;

/// <summary>
/// Computation of the results
/// </summary>
public enum CalculationMode
{
    // Full computation
    Full,

    // Per aperture calculation where aperture is applied, but all computation are off
    PerAperture,

    // CrossAperture calculation, where aperture is not applied, but all computation is on
    CrossAperture,

    // Statistic calculation where aperture is not applied, but all computation is on & is limited to what is needed
    // @ what needs is decided by the ICalculator
    Statistic,
}
