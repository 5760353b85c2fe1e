namespace EvsaLix.Profiling;

/// <summary>
/// Defines a generic data callback responder.
/// </summary>
public interface IProcessedDataHandler
{
    /// <summary>
    /// Handles the data.
    /// </summary>
    /// <param name="processedData">The processed data.</param>
    /// <param name="next">The next.</param>
    /// <returns></returns>
    ValueTask HandleData(IProcessedData processedData, ProcessedDataHandlerDelegate next);
}
