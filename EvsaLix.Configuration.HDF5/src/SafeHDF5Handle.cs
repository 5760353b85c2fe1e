/*
 * Base class for disposable wrappers around a non-negative HDF5 identifier. Derived types supply
 * Close, and Dispose or the finalizer calls it at most once, then clear the id so later reads of
 * Id throw InvalidOperationException.
 */
using System;
using System.Threading;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

public abstract class SafeHDF5Handle : IDisposable
{
    /// <summary>
    /// Counts live handles across all derived types; it is incremented on construction and
    /// decremented once per disposal.
    /// </summary>
    private static long HandleCount;
    private long? _id;

    protected SafeHDF5Handle(long id)
    {
        if (id < 0)
        {
            throw new ArgumentException("The id is invalid.",
                nameof(id));
        }

        _id = id;
        Interlocked.Increment(ref HandleCount);
    }

    public long Id
    {
        get => _id ?? throw new InvalidOperationException("The handle is invalid");
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected abstract void Close(long id);

    protected virtual void Dispose(bool disposing)
    {
        if (_id is null)
        {
            return;
        }

        // Errors from Close are swallowed and the id is still cleared, so a failed close is never
        // retried.
        try
        {
            Close(_id.Value);
        }
        catch
        {
            //Do nothing since this is an error state.
        }
        finally
        {
            _id = null;
            Interlocked.Decrement(ref HandleCount);
        }
    }

    ~SafeHDF5Handle()
    {
        Dispose(false);
    }
}
