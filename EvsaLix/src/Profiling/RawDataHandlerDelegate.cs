namespace EvsaLix.Profiling;

/// <summary>
/// Defines a delegate that allows a callback on raw data.
/// </summary>
/// <param name="rawData"></param>
public delegate ValueTask RawDataHandlerDelegate(IRawData rawData);
