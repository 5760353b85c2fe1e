namespace EvsaLix.Profiling;

/// <summary>
/// Interface defining raw data contents.
/// </summary>
public interface IRawData : IDisposable
{
    PooledMemoryCollection<byte> Buffers { get; }

    IMetadataSettable Metadata { get; }

    /// <summary>
    /// Each reference from Borrow is separately disposable and needs its own dispose.
    /// </summary>
    IRawData Borrow();
}
