/*
 * Publishes informational trace events for buffer allocation, deallocation, borrowing and
 * returning, including remote borrows and returns, keyed by buffer and pool ids, through one
 * shared Log instance.
 */
using System.Diagnostics.Tracing;

namespace EvsaLix.Buffers;

[EventSource(Name = "EvsaLix.Buffers.MappedMemoryPoolEventSource",
    Guid = "7C74E3F7-4F4E-4FBD-9553-42EEF896FAB1")]
internal sealed class MappedMemoryPoolEventSource : EventSource
{
    /// <summary>
    /// The private constructor makes this the single instance, so no second source with the same
    /// name is created.
    /// </summary>
    public static readonly MappedMemoryPoolEventSource Log = new();

    private MappedMemoryPoolEventSource()
    {
    }

    /// <summary>
    /// The id passed to WriteEvent must match the attribute id, and the argument order must match
    /// the method parameters.
    /// </summary>
    [Event(1, Level = EventLevel.Informational)]
    public void BufferBorrowed(int bufferId, int poolId)
    {
        // Skips building and writing the event when no listener has enabled the source.
        if (!IsEnabled()) return;
        WriteEvent(1, bufferId, poolId);
    }

    [Event(2, Level = EventLevel.Informational)]
    public void BufferReturned(int bufferId, int poolId)
    {
        if (!IsEnabled()) return;
        WriteEvent(2, bufferId, poolId);
    }

    [Event(3, Level = EventLevel.Informational)]
    public void BufferAllocated(int bufferId, int poolId, int sizeInBytes)
    {
        if (!IsEnabled()) return;
        WriteEvent(3, bufferId, poolId, sizeInBytes);
    }

    [Event(4, Level = EventLevel.Informational)]
    public void BufferDeallocated(int bufferId, int poolId, int sizeInBytes)
    {
        if (!IsEnabled()) return;
        WriteEvent(4, bufferId, poolId, sizeInBytes);
    }

    [Event(5, Level = EventLevel.Informational)]
    public void RemoteBufferBorrowed(int bufferId, int poolId)
    {
        if(!IsEnabled()) return;
        WriteEvent(5, bufferId, poolId);
    }
    
    [Event(6, Level = EventLevel.Informational)]
    public void RemoteBufferReturned(int bufferId, int poolId)
    {
        if(!IsEnabled()) return;
        WriteEvent(6, bufferId, poolId);
    }
}
