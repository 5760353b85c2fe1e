/*
 * Exposes a memory-mapped view as Memory<T>. The constructor maps a view of the whole file and
 * acquires a raw pointer to it. GetSpan and Pin hand out that pointer sized in whole T elements
 * until Dispose releases the pointer and the view once.
 */
using System;
using System.Buffers;
using System.IO.MemoryMappedFiles;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace EvsaLix.Buffers;

/// <summary>
/// Provides a memory manager for memory mapped files so the resultant memory
/// can be shared between nodes
/// </summary>
public sealed unsafe class MappedMemoryManager<T> : MemoryManager<T> where T : unmanaged
{
    private readonly byte* _dataPointer;
    private readonly int _elementCount;
    private readonly MemoryMappedFile _mappedFile;
    private readonly MemoryMappedViewAccessor _viewAccessor;
    /// <summary>
    /// Set to 1 by the first Dispose(true) and read atomically by GetSpan and Pin, so both reject
    /// use after disposal.
    /// </summary>
    private int _disposeCalled;

    /// <summary>
    /// Create a new instance
    /// </summary>
    /// <param name="mappedMemory">The memory mapped file info</param>
    public MappedMemoryManager(NamedMappedMemory mappedMemory)
    {
        _viewAccessor = mappedMemory.Map.CreateViewAccessor();
        // The pointer stays acquired for the instance's lifetime, so spans can be built over the
        // view without copying; Dispose releases it.
        _viewAccessor.SafeMemoryMappedViewHandle.AcquirePointer(ref _dataPointer);
        _mappedFile = mappedMemory.Map;
        // Only whole elements count: a 1024-byte capacity with a 4-byte int gives 256 elements,
        // while a 10-byte capacity gives 2, leaving the last 2 bytes outside every span.
        _elementCount = mappedMemory.Capacity / Unsafe.SizeOf<T>();
        Name = mappedMemory.Name;
    }

    /// <summary>
    /// Gets the name of the memory mapped file
    /// </summary>
    public string Name { get; }

    /// <inheritdoc cref="MemoryManager{T}"/>
    protected override void Dispose(bool disposing)
    {
        // The finalizer path does nothing. The exchange returns the old flag, so only the first
        // Dispose(true) sees 0 and continues, and later calls see 1 and return.
        if (!disposing || Interlocked.Exchange(ref _disposeCalled, 1) != 0)
        {
            return;
        }

        try
        {
        }
        finally
        {
            // Balances the AcquirePointer from the constructor and runs before the accessor itself
            // is disposed.
            _viewAccessor.SafeMemoryMappedViewHandle.ReleasePointer();
        }

        _viewAccessor.Dispose();
    }

    /// <inheritdoc cref="MemoryManager{T}" />
    public override Span<T> GetSpan()
    {
        // Compare-exchanging 1 with 1 never changes the flag, so it serves only as an atomic read.
        if (Interlocked.CompareExchange(ref _disposeCalled, 1, 1) == 1)
        {
            throw new ObjectDisposedException(GetType().Name);
        }

        if (_viewAccessor.SafeMemoryMappedViewHandle.IsClosed)
        {
            throw new ObjectDisposedException(nameof(_viewAccessor));
        }

        if (_mappedFile.SafeMemoryMappedFileHandle.IsClosed)
        {
            throw new ObjectDisposedException(nameof(_mappedFile));
        }
#pragma warning disable 618
        return new Span<T>(_dataPointer, _elementCount);
#pragma warning restore 618
    }

    /// <inheritdoc cref="MemoryManager{T}"/>
    public override MemoryHandle Pin(int elementIndex = 0)
    {
        if (Interlocked.CompareExchange(ref _disposeCalled, 1, 1) == 1)
        {
            throw new ObjectDisposedException(GetType().Name);
        }

        if (elementIndex < 0)
            throw new ArgumentException("The element index cannot be less than 0");
        if (elementIndex > _elementCount)
            throw new ArgumentException("The element index is invalid");

        // Advances by elementIndex * sizeof(T) bytes, so index 3 of int lands 12 bytes in.
        var datPtr = Unsafe.Add<T>(_dataPointer, elementIndex);
        var ptr = datPtr;
        IPinnable p = this;
        return new MemoryHandle(ptr,default, p);
    }

    /// <inheritdoc cref="MemoryManager{T}"/>
    public override void Unpin()
    {
        
    }
}
