namespace EvsaLix.Profiling;

/// <summary>
/// Interface defining a 'raw' processor
/// </summary>
public interface IRawDataProcessor
{
    /// <summary>
    /// Processes the specified raw data.
    /// </summary>
    /// <param name="rawData">The raw data.</param>
    /// <returns></returns>
    Task<IProcessedData> Process(IRawData rawData);
}
