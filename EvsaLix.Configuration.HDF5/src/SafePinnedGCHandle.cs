/*
 * Pins a managed object so its address can be passed to native HDF5 reads. Dispose frees the pin,
 * and Address must not be used after that.
 */
using System;
using System.Buffers;
using System.Runtime.InteropServices;

namespace EvsaLix.Configuration.HDF5;

internal sealed class SafePinnedGCHandle : IDisposable
{
    private GCHandle _handle;

    public SafePinnedGCHandle(object value)
    {
        _handle = GCHandle.Alloc(value, GCHandleType.Pinned);
    }

    public IntPtr Address
    {
        get => _handle.AddrOfPinnedObject();
    }

    public void Dispose()
    {
        _handle.Free();
    }
}
