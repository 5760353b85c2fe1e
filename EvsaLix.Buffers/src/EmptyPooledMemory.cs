using System;
using EvsaLix.Profiling;

namespace EvsaLix.Buffers;

/// <summary>
/// Provides an empty implementation of memory that cannot be pooled to
/// allow for consistent handling of all byte memory instances
/// </summary>
/// <typeparam name="T">The type of item represented by the memory</typeparam>
public sealed class EmptyPooledMemory<T> : IPooledMemory<T> where T : unmanaged
{
    private readonly MetadataContainer _metadata;
    private readonly Memory<T> _memory;

    /// <summary>
    /// Create a new instance
    /// </summary>
    public EmptyPooledMemory(MetadataContainer? metadata = null)
    {
        _metadata= metadata ?? new MetadataContainer();
        // A default Memory<T> has length zero, so every caller sees an empty span without
        // allocating.
        _memory = new Memory<T>();
        BufferSize = BufferSize.Empty;
        Identifier = PooledMemoryIdentifier.FromString("EmptyBuffer");
    } 
    /// <summary>
    /// Returns an empty instance of the associated type
    /// </summary>
    public Memory<T> Memory => _memory;

    /// <summary>
    /// The ID of the instance
    /// </summary>
    public PooledMemoryIdentifier Identifier { get; }

    /// <summary>
    /// The size of the memory buffer
    /// </summary>
    public BufferSize BufferSize { get; }

    /// <summary>
    /// Borrows the instance (itself for empty buffers)
    /// </summary>
    /// <returns></returns>
    public IPooledMemory<T> Borrow()
    {
        // Returning itself means borrowing never creates a second owner, and disposing either
        // reference does nothing.
        return this;
    }

    /// <inheritdoc />
    public IMetadataSettable Metadata => _metadata;

    /// <inheritdoc />
    public void Dispose()
    {
    }
    
    /// <summary>
    /// The non-generic Borrow forwards here so both interfaces hand back the same instance.
    /// </summary>
    IDisposable IPooledMemory.Borrow() => Borrow();
}
