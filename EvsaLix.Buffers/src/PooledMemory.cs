/*
 * Reference-counted wrapper that lends one IMemoryOwner<T> to several holders. The public
 * constructors wrap the owner in an Rx RefCountDisposable and make that instance the primary
 * holder. Borrow creates a sibling sharing the same memory, identifier, size and metadata object,
 * and each sibling holds one extra reference. The underlying owner is disposed only after the
 * primary and every borrowed sibling have been disposed.
 */
using System;
using System.Buffers;
using System.Reactive.Disposables;
using System.Threading;
using EvsaLix.Profiling;

namespace EvsaLix.Buffers
{
    public sealed class PooledMemory<T> : IPooledMemory<T>
        where T : unmanaged
    {
        private readonly MetadataContainer _metadata;
        private readonly IMemoryOwner<T> _ownedMemory;
        private readonly RefCountDisposable _owningRefCount;
        private IDisposable _borrowedDisposable;
        private int _disposed;

        public PooledMemory(IMemoryOwner<T> ownedMemory, PooledMemoryIdentifier identifier, BufferSize bufferSize)
            : this(ownedMemory, identifier, bufferSize, new MetadataContainer())
        {
        }
        
        public PooledMemory(IMemoryOwner<T> ownedMemory, PooledMemoryIdentifier identifier, BufferSize bufferSize, MetadataContainer metadataContainer)
        {
            // Null owner, identifier or size throws, but null metadata is replaced by an empty
            // container.
            _ownedMemory = ownedMemory ?? throw new ArgumentNullException(nameof(ownedMemory));
            Identifier   = identifier  ?? throw new ArgumentNullException(nameof(identifier));
            BufferSize   = bufferSize  ?? throw new ArgumentNullException(nameof(bufferSize));
            _metadata = metadataContainer ?? new MetadataContainer();
            _owningRefCount = new RefCountDisposable(ownedMemory);
            // The primary holder's own handle is the RefCountDisposable itself. Disposing it marks
            // the primary as released without freeing the memory while borrowed references remain.
            _borrowedDisposable = _owningRefCount;
        }
        
        private PooledMemory(IMemoryOwner<T> ownedMemory, PooledMemoryIdentifier identifier, BufferSize bufferSize, RefCountDisposable owningRefCount, MetadataContainer metadataContainer)
        {
            _ownedMemory = ownedMemory ?? throw new ArgumentNullException(nameof(ownedMemory));
            Identifier   = identifier  ?? throw new ArgumentNullException(nameof(identifier));
            BufferSize   = bufferSize  ?? throw new ArgumentNullException(nameof(bufferSize));
            _metadata = metadataContainer;
            _owningRefCount = owningRefCount;
            // Used by Borrow. GetDisposable adds one reference to the shared count, and disposing
            // this sibling removes it. For example, with a primary and two borrows, the owner is
            // freed only when the third of the three has been disposed.
            _borrowedDisposable = owningRefCount.GetDisposable();
        }

        /// <inheritdoc />
        public PooledMemoryIdentifier Identifier { get; }

        /// <inheritdoc />
        public BufferSize BufferSize { get; }

        /// <inheritdoc />
        public Memory<T> Memory => _ownedMemory.Memory;

        /// <inheritdoc />
        public void Dispose()
        {
            // Each instance releases its reference at most once, so repeated Dispose calls on one
            // sibling cannot drop the shared count twice.
            if (Interlocked.Exchange(ref _disposed, 1) != 0)
                return;

             _borrowedDisposable?.Dispose();
             _borrowedDisposable = null;
        }
        
        /// <inheritdoc />
        public IPooledMemory<T> Borrow()
        {
            // The sibling gets the same metadata container instance, so metadata set through any
            // holder is seen by all of them.
            return new PooledMemory<T>(_ownedMemory, Identifier, BufferSize, _owningRefCount, _metadata);
        }

        /// <inheritdoc />
        public IMetadataSettable Metadata => _metadata;

        #region Explicit Interface Methods

        IDisposable IPooledMemory.Borrow()
        {
            return Borrow();
        }

        #endregion
        
    }
}
