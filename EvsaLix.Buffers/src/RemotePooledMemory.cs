/*
 * Gives access to a named memory-mapped section created elsewhere, usually by another process, as
 * an IPooledMemory<T>. The static Create opens the section by name and wraps it in a
 * MappedMemoryManager<T>. The generic class counts references the same way PooledMemory<T> does,
 * but its final release also raises Disposed and logs a remote return. Borrow creates siblings
 * that share the memory, metadata and reference count.
 */
using System;
using System.Buffers;
using System.Reactive.Disposables;
using System.Threading;
using EvsaLix.Extensions;
using EvsaLix.Profiling;

namespace EvsaLix.Buffers
{
    public static class RemotePooledMemory
    {
        public static RemotePooledMemory<T> Create<T>(string identifier, int bufferSizeInBytes, MetadataContainer metadataContainer) where T : unmanaged
        {
            // The identifier must be the full section name, including its Global\ or Local\
            // prefix, because Open adds none.
            var memory = NamedMappedMemory.Open(identifier, bufferSizeInBytes);
            var memoryOwner = new MappedMemoryManager<T>(memory);
            return new RemotePooledMemory<T>(memoryOwner, PooledMemoryIdentifier.FromString(identifier), BufferSize.CreateFromBytes<T>(bufferSizeInBytes), metadataContainer ?? new MetadataContainer());
        }
    }
    
    public sealed class RemotePooledMemory<T> : INotifyDisposed, IPooledMemory<T> where T : unmanaged
    {
        private readonly MetadataContainer _metadataContainer;
        private readonly IMemoryOwner<T> _ownedMemory;
        private readonly RefCountDisposable _owningRefCount;
        private IDisposable _borrowedDisposable;
        private int _disposed;

        internal RemotePooledMemory(IMemoryOwner<T> ownedMemory, PooledMemoryIdentifier identifier, BufferSize bufferSize, MetadataContainer metadataContainer)
        {
            _ownedMemory = ownedMemory ?? throw new ArgumentNullException(nameof(ownedMemory));
            _metadataContainer   = metadataContainer ?? throw new ArgumentNullException(nameof(metadataContainer));
            Identifier  = identifier  ?? throw new ArgumentNullException(nameof(identifier));
            BufferSize  = bufferSize;
            // The disposable passed to RefCountDisposable runs only when the last reference,
            // primary or borrowed, is released. It then disposes the owner, raises the event and
            // logs the return.
            _owningRefCount = new RefCountDisposable(Disposable.Create((ownedMemory, this), tuple =>
            {
                tuple.ownedMemory.Dispose();
                // The handler list belongs to the instance built by this constructor. Handlers
                // attached to a borrowed sibling's own Disposed event are not invoked here.
                Disposed?.Invoke(this, EventArgs.Empty);
                // The identifier's hash code stands in as the buffer id, and -1 is logged in place
                // of a pool id. The same pair is used in the borrow log below.
                MappedMemoryPoolEventSource.Log.RemoteBufferReturned(identifier.GetHashCode(), -1);
            }));
            _borrowedDisposable = _owningRefCount;
            MappedMemoryPoolEventSource.Log.RemoteBufferBorrowed(identifier.GetHashCode(), -1);
        }
        
        private RemotePooledMemory(IMemoryOwner<T> ownedMemory, PooledMemoryIdentifier identifier, BufferSize bufferSize, MetadataContainer metadataContainer, RefCountDisposable owningRefCount)
        {
            _ownedMemory = ownedMemory ?? throw new ArgumentNullException(nameof(ownedMemory));
            _metadataContainer   = metadataContainer ?? throw new ArgumentNullException(nameof(metadataContainer));
            Identifier  = identifier  ?? throw new ArgumentNullException(nameof(identifier));
            BufferSize  = bufferSize;
            _owningRefCount = owningRefCount;
            // Adds one reference to the shared count. Disposing this sibling removes that
            // reference again.
            _borrowedDisposable = owningRefCount.GetDisposable();
        }

        /// <inheritdoc />
        public void Dispose()
        {
            if (Interlocked.Exchange(ref _disposed, 1) != 0)
                return;

             _borrowedDisposable?.Dispose();
             _borrowedDisposable = null;
        }

        /// <inheritdoc />
        public PooledMemoryIdentifier Identifier { get; }

        /// <inheritdoc />
        public BufferSize BufferSize { get; }

        /// <inheritdoc />
        public Memory<T> Memory => _ownedMemory.Memory;

        /// <inheritdoc />
        public IPooledMemory<T> Borrow()
        {
            // The sibling shares the owner, identifier, size, metadata instance and reference
            // count of this instance.
            return new RemotePooledMemory<T>(_ownedMemory, Identifier, BufferSize, _metadataContainer, _owningRefCount);
        }

        /// <inheritdoc />
        public IMetadataSettable Metadata => _metadataContainer;

        #region Explicit Interface Methods

        IDisposable IPooledMemory.Borrow()
        {
            return Borrow();
        }

        #endregion

        /// <summary>
        /// Reflects only whether this instance has been disposed. It can be true while borrowed
        /// siblings still keep the shared memory alive.
        /// </summary>
        public bool IsDisposed => Interlocked.CompareExchange(ref _disposed, 1, 1) == 1;

        /// <inheritdoc />
        public event EventHandler Disposed;
    }
}
