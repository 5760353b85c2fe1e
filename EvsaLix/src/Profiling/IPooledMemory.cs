namespace EvsaLix.Profiling;

/// <summary>
/// Interface that allows us to "return" the memory to the allocator
/// </summary>
public interface IPooledMemory : IDisposable
{
    PooledMemoryIdentifier Identifier { get; }

    BufferSize BufferSize { get; }

    /// <summary>
    /// The untyped Borrow hands back only an IDisposable. The typed interface below hides it with a
    /// typed Borrow.
    /// </summary>
    IDisposable Borrow();

    IMetadataSettable Metadata { get; }
}

public interface IPooledMemory<T> : IPooledMemory, IDisposable
    where T : unmanaged
{
    Memory<T> Memory { get; }

    new IPooledMemory<T> Borrow();
}
