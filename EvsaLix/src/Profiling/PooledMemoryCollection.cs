namespace EvsaLix.Profiling
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// A collection of <see cref="IPooledMemory{T}"/> that can be disposed together.
    /// </summary>
    /// <typeparam name="T">The unmanaged data type.</typeparam>
    public sealed class PooledMemoryCollection<T> : IReadOnlyList<IPooledMemory<T>>, IDisposable
        where T : unmanaged
    {
        private readonly List<IPooledMemory<T>> _buffers;
        /// <summary>
        /// 0 while live, 1 once disposed; an int so Interlocked.Exchange can flip it atomically.
        /// </summary>
        private int _disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="PooledMemoryCollection{T}"/> class with no buffers.
        /// </summary>
        public PooledMemoryCollection()
        {
            _buffers = new List<IPooledMemory<T>>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PooledMemoryCollection{T}"/> class containing the provided buffers.
        /// </summary>
        /// <param name="buffers">The initial buffers to manage.</param>
        public PooledMemoryCollection(IEnumerable<IPooledMemory<T>> buffers)
        {
            // The sequence is enumerated once, here, into a private list; later changes to the
            // source do not reach this collection.
            _buffers = new List<IPooledMemory<T>>(buffers);
        }

        /// <summary>
        /// Releases all buffers managed by this collection.
        /// </summary>
        public void Dispose()
        {
            // Only the first caller on any thread releases the buffers; every later Dispose call
            // returns here.
            if (Interlocked.Exchange(ref _disposed, 1) != 0)
            {
                return;
            }

            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets the number of buffers in the collection.
        /// </summary>
        public int Count => _buffers.Count;

        /// <summary>
        /// Gets the buffer at the specified index.
        /// </summary>
        /// <param name="index">Zero-based position of the buffer to retrieve.</param>
        /// <returns>The buffer at the specified index.</returns>
        public IPooledMemory<T> this[int index] => _buffers[index];

        /// <inheritdoc />
        public IEnumerator<IPooledMemory<T>> GetEnumerator()
        {
            return _buffers.GetEnumerator();
        }

        /// <inheritdoc />
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _buffers.GetEnumerator();
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                _buffers.ForEach(b => b.Dispose());
                // After clearing, Count is 0, so neither the indexer nor enumeration can reach
                // released buffers.
                _buffers.Clear();
            }
        }

        /// <summary>
        /// Creates a new collection that borrows the buffers from this collection, so all disposal responsibility is delegated to
        /// the new collection.
        /// </summary>
        /// <returns>A new <see cref="PooledMemoryCollection{T}"/> containing borrowed buffers.</returns>
        public PooledMemoryCollection<T> Borrow()
        {
            // Select is lazy, so each buffer's Borrow runs only when the constructor below copies
            // the sequence, once per buffer.
            var borrowedBuffers = _buffers.Select(b => b.Borrow());

            // This collection keeps its own buffers and must still be disposed; the new one owns
            // only the borrowed ones.
            return new PooledMemoryCollection<T>(borrowedBuffers);
        }
    }
}
