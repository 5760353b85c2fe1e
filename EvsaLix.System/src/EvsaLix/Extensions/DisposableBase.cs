using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace EvsaLix.Extensions;

/// <summary>
/// Base class that simplifies implemententation of the disposable pattern.
/// Rather than having to define and invoke an abstract Disposing method, this class
/// exposes a Disposed event that indicates the object is disposing/disposed.
/// This is similar the the Windows Forms Control class.
/// </summary>
public class DisposableBase : INotifyDisposed, IDisposable, ICompositeDisposable
{
    private readonly CompositeDisposable _compositeDisposable = new();
    /// <summary>
    /// One gate covers both adding and disposing, so nothing can be added after the composite has
    /// been disposed and leak undisposed.
    /// </summary>
    private readonly SemaphoreSlim _disposeGate = new(1, 1);

    public void AddDisposable(IDisposable disposable)
    {
        if (disposable == null)
        {
            throw new ArgumentNullException(nameof(disposable));
        }

        _disposeGate.Wait();
        try
        {
            if (IsDisposed)
            {
                // Adding after disposal throws rather than disposing the item silently; the caller
                // keeps ownership.
                throw new ObjectDisposedException(nameof(DisposableBase));
            }

            if (!_compositeDisposable.Contains(disposable))
            {
                _compositeDisposable.Add(disposable);
            }
        }
        finally
        {
            _ = _disposeGate.Release();
        }
    }

    /// <summary>
    /// Indicates whether the object has been disposed.
    /// </summary>
    public bool IsDisposed { get; private set; }

    /// <summary>
    /// Base Dispose method that invokes the derived class Dispose if not
    /// already disposed.
    /// </summary>
    public void Dispose()
    {
        _disposeGate.Wait();
        try
        {
            if (IsDisposed)
            {
                return;
            }

            Dispose(true);
            // The flag is set only after Dispose(true) returns; if cleanup throws, the object is
            // not marked disposed and a later call retries.
            IsDisposed = true;
        }
        finally
        {
            _ = _disposeGate.Release();
        }

        GC.SuppressFinalize(this);
        // Raised outside the gate so that a handler calling back into this object cannot deadlock
        // on the non-reentrant semaphore.
        Disposed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// The event raised when the object is disposed.
    /// </summary>
    public event EventHandler? Disposed;

    /// <summary>
    /// Derived classes should override this function with the cleanup logic.
    /// </summary>
    /// <param name="disposing">
    /// A value indicating whether the object is actually disposing.
    /// </param>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            _compositeDisposable.Dispose();
        }
    }

    protected void ThrowIfDisposed()
    {
        if (IsDisposed)
        {
            throw new ObjectDisposedException(GetType().Name);
        }
    }
}
