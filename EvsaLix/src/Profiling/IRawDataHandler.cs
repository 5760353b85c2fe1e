namespace EvsaLix.Profiling;

/// <summary>
/// Perform callback on new raw data.
/// </summary>
public interface IRawDataHandler
{
    /// <summary>
    /// Handles the data.
    /// </summary>
    /// <param name="rawData">The raw data.</param>
    /// <param name="next">The next.</param>
    /// <returns></returns>
    ValueTask HandleData(IRawData rawData, RawDataHandlerDelegate next);
}
