namespace EvsaLix.Profiling;

/// <summary>
/// Handler for <see cref="IProcessedData"/> processing.
/// </summary>
/// <param name="rawData"></param>
public delegate ValueTask ProcessedDataHandlerDelegate(IProcessedData rawData);
