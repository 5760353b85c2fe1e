#nullable enable
using System;
using System.Buffers;

namespace EvsaLix.Buffers;

/// <summary>
/// Provides a wrapper around a memory mapped file that is
/// used as a buffer for sharing state
/// between multiple nodes
/// </summary>
public sealed class MappedMemoryOwner<T> : IMemoryOwner<T>, IEquatable<MappedMemoryOwner<T>> where T : unmanaged
{
    /// <summary>
    /// Create a new instance
    /// </summary>
    public MappedMemoryOwner(NamedMappedMemory memory)
    {
        Map = memory;
        // The manager opens its own view over the map, so the owner must dispose it before
        // returning the map.
        Manager = new MappedMemoryManager<T>(memory);
    }

    /// <summary>
    /// The memory map that is used for the owner
    /// </summary>
    public NamedMappedMemory Map { get; }

    /// <summary>
    /// The memory manager used as the underlying memory implementation for the owner
    /// </summary>
    public MappedMemoryManager<T> Manager { get; }
    
    /// <inheritdoc />
    public bool Equals(MappedMemoryOwner<T>? other)
    {
        // Equality depends only on the map, so two owners over the same map compare equal.
        return Equals(Map, other?.Map);
    }

    /// <inheritdoc />
    public void Dispose()
    {
        ((IDisposable)Manager).Dispose();
        // The manager is disposed first so its pointer and view are released before the map goes
        // back.
        Map.Return();
    }

    /// <inheritdoc />
    public Memory<T> Memory => Manager.Memory;

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        return obj is MappedMemoryOwner<T> mo && Equals(mo);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // The hash uses the map alone, matching Equals.
        return Map?.GetHashCode() ?? 0;
    }

    /// <inheritdoc />
    public static bool operator ==(MappedMemoryOwner<T>? left, MappedMemoryOwner<T>? right)
    {
        // The static Equals handles nulls and then calls the override, so two null operands are
        // equal.
        return Equals(left, right);
    }

    /// <inheritdoc />
    public static bool operator !=(MappedMemoryOwner<T>? left, MappedMemoryOwner<T>? right)
    {
        return !Equals(left, right);
    }
}
