/*
 * Progress is held as a fraction from 0 to 1, with NaN marking that nothing was reported yet; the
 * private constructor leaves creation to the shared instances and the clamping factory.
 */
namespace EvsaLix;

/// <summary>
/// A progress report as a fraction between 0 and 1. <see cref="Empty"/> means nothing was reported yet.
/// </summary>
public sealed class Progress
{
    public static readonly Progress Empty = new(double.NaN);

    public static readonly Progress Zero = new(0d);

    public static readonly Progress Complete = new(1d);

    private Progress(double normalizedPercentage)
    {
        NormalizedPercentage = normalizedPercentage;
    }

    public double NormalizedPercentage { get; }

    /// <summary>
    /// Clamps to 0..1, so 1.5 gives 1 and -0.2 gives 0; NaN passes through Math.Min and Math.Max
    /// unchanged and gives an empty progress.
    /// </summary>
    public static Progress FromNormalizedPercentage(double normalizedPercentage) =>
        new(Math.Max(0d, Math.Min(1d, normalizedPercentage)));

    public bool IsEmpty() => double.IsNaN(NormalizedPercentage);

    /// <summary>
    /// NaN compares false, so Empty is never complete.
    /// </summary>
    public bool IsComplete => NormalizedPercentage >= 1d;

    public override string ToString() => IsEmpty() ? "Empty" : NormalizedPercentage.ToString("P0", System.Globalization.CultureInfo.InvariantCulture);
}
