/*
 * Keeps reusable named memory-mapped sections grouped by exact byte size. BorrowBuffer takes a
 * free section of the requested size or creates one named with a new GUID, records it as in use,
 * and logs the borrow. Return moves a section back to the free list for its capacity. Dispose
 * releases both free and in-use sections once. Both dictionaries are concurrent, so borrowing and
 * returning can happen from several threads.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using EvsaLix.Profiling;

namespace EvsaLix.Buffers
{
    public sealed class NamedMappedMemoryPool : IMemoryPool
    {
        private static int NextId;
        private int _isDisposed;
        /// <summary>
        /// Free sections keyed by their capacity in bytes. Each bag holds interchangeable sections
        /// of exactly that size.
        /// </summary>
        private readonly ConcurrentDictionary<int, ConcurrentBag<NamedMappedMemory>> _availableMemory = new ConcurrentDictionary<int, ConcurrentBag<NamedMappedMemory>>();
        /// <summary>
        /// Sections currently lent out, keyed by their NamedMappedMemory Id, so Dispose can still
        /// reach sections that were never returned.
        /// </summary>
        private readonly ConcurrentDictionary<int,NamedMappedMemory> _inUse = new ConcurrentDictionary<int, NamedMappedMemory>();
        
        public NamedMappedMemoryPool()
        {
            Id = Interlocked.Increment(ref NextId);
        }

        public int Id { get; }

        /// <inheritdoc />
        public void Dispose()
        {
            // Exchange makes only the first call do the work. Later or concurrent calls see 1 and
            // return.
            if (Interlocked.Exchange(ref _isDisposed, 1) != 0)
                return;
            
            _availableMemory.AsEnumerable().ForEach(pair =>
            {
                pair.Value.ForEach(m => m.Dispose());
            });

            _inUse.AsEnumerable().ForEach(pair => pair.Value.Dispose());
        }

        /// <inheritdoc />
        public IPooledMemory<T> BorrowBuffer<T>(BufferSize bufferSize)
            where T : unmanaged
        {
            // A compare-exchange of 1 with 1 never changes the flag. It is used here as an atomic
            // read of whether Dispose has run.
            if (Interlocked.CompareExchange(ref _isDisposed,1, 1) != 0)
                throw new ObjectDisposedException(GetType().Name);

            // A zero-byte request never creates a mapped section and gets an empty pooled memory
            // instead.
            if (bufferSize.LengthInBytes == 0)
                return new EmptyPooledMemory<T>();

            var sharedMapping = BorrowBuffer(bufferSize.LengthInBytes);
            var owner = sharedMapping.AsPooledMemory<T>();
            return owner;
        }
        
        public NamedMappedMemory BorrowBuffer(int bufferSize)
        {
            if (Interlocked.CompareExchange(ref _isDisposed,1, 1) != 0)
                throw new ObjectDisposedException(GetType().Name);

            var source = MappedMemoryPoolEventSource.Log;

            // Reuse needs an exact size match: a request for 4096 bytes can only take a section
            // returned with Capacity 4096. Any other size falls through to creating a new section.
            if (_availableMemory.TryGetValue(bufferSize, out var bag) && bag.TryTake(out var memoryMap))
            {
                source.BufferBorrowed(memoryMap.Id, Id);
                _inUse.TryAdd(memoryMap.Id, memoryMap);
                return memoryMap;
            }

            // The GUID string becomes the base name, and CreateFromBytes adds the Global\ or
            // Local\ prefix. Setting Pool is what lets the section's Return reach this pool later.
            memoryMap = NamedMappedMemory.CreateFromBytes<byte>(Guid.NewGuid().ToString(), bufferSize);
            memoryMap.Pool = this;
            source.BufferAllocated(memoryMap.Id, Id, bufferSize);
            source.BufferBorrowed(memoryMap.Id, Id);
            _inUse.TryAdd(memoryMap.Id, memoryMap);
            return memoryMap;
        }
        
        internal void Return(NamedMappedMemory namedMappedMemory)
        {
            // AddOrUpdate either starts a bag containing this section for a new capacity or adds
            // it to the existing bag for that capacity.
            _availableMemory.AddOrUpdate(namedMappedMemory.Capacity, _ => new ConcurrentBag<NamedMappedMemory> {namedMappedMemory}, (_, bag) =>
            {
                bag.Add(namedMappedMemory);
                return bag;
            });

            // Removed from the in-use set only after it is back in a free bag.
            _inUse.TryRemove(namedMappedMemory.Id, out _);
            MappedMemoryPoolEventSource.Log.BufferReturned(namedMappedMemory.Id, Id);
        }

        public static NamedMappedMemoryPool Shared { get; } = new NamedMappedMemoryPool();
    }
}
