namespace EvsaLix.Profiling;

/// <summary>
/// Defines a unmanaged memory buffer pool.
/// </summary>
public interface IMemoryPool : IDisposable
{
    /// <summary>
    /// Borrows a buffer with the specified size in bytes.
    /// </summary>
    /// <param name="bufferSize">Size of the buffer.</param>
    IPooledMemory<T> BorrowBuffer<T>(BufferSize bufferSize)
        where T : unmanaged;
}
