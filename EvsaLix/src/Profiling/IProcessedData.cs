namespace EvsaLix.Profiling;

/// <summary>
/// Interface defining the 'output' of a raw profile
/// </summary>
public interface IProcessedData : IDisposable
{
    PooledMemoryCollection<int> Buffers { get; }

    IMetadataSettable Metadata { get; }

    /// <summary>
    /// Borrow returns an IProcessedData that is separately disposable, so each borrowed reference
    /// needs its own dispose.
    /// </summary>
    IProcessedData Borrow();
}
