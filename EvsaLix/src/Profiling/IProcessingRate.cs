namespace EvsaLix.Profiling;

/// <summary>
/// Provides processing rate accessors
/// </summary>
public interface IProcessingRate
{
    /// <summary>
    /// Gets the processing rate.
    /// </summary>
    /// <returns></returns>
    Task<Rate> GetProcessingRate();

    /// <summary>
    /// Occurs when processing rate changes
    /// </summary>
    event EventHandler<RateChangeEventArgs> ProcessingRateChanged;
}
