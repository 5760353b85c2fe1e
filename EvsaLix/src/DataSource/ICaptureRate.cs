using EvsaLix.Profiling;

namespace EvsaLix.DataSource;

/// <summary>
/// Exposes the capture rate and an event indicator when the capture rate is changed.
/// </summary>
public interface ICaptureRate
{
    /// <summary>
    /// Occurs when [capture rate changed].
    /// </summary>
    event EventHandler<RateChangeEventArgs>? CaptureRateChanged;

    /// <summary>
    /// Gets the capture rate.
    /// </summary>
    /// <returns></returns>
    Task<Rate> GetCaptureRate();
}
