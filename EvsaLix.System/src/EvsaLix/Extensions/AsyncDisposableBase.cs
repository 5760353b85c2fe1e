using System.Reactive;
using System.Reactive.Linq;

namespace EvsaLix.Extensions;

/// <summary>
/// Base class that simplifies implemententation of the async dispose pattern.
/// Rather than having to define and invoke an abstract Disposing method, this class
/// exposes a Disposed event that indicates the object is disposing/disposed.
/// This is similar the the Windows Forms Control class.
/// </summary>
public class AsyncDisposableBase : INotifyAsyncDisposed, IAsyncDisposable, ICompositeAsyncDisposable, ICompositeDisposable, IDisposable
{
    /// <summary>
    /// Both async and sync children are held here; sync ones are added through the IDisposable
    /// overload below.
    /// </summary>
    private readonly CompositeAsyncDisposable _compositeAsyncDisposable = new();
    private int _isDisposed;

    public ValueTask AddDisposable(IAsyncDisposable disposable)
    {
        if (disposable == null)
        {
            throw new ArgumentNullException(nameof(disposable));
        }

        return _compositeAsyncDisposable.Contains(disposable)
            ? new ValueTask()
            : _compositeAsyncDisposable.AddDisposable(disposable);
    }

    /// <summary>
    /// Blocks the calling thread until the async dispose completes; see AsyncHelper.RunSync for why
    /// it runs on the thread pool.
    /// </summary>
    void IDisposable.Dispose() => AsyncHelper.RunSync(DisposeAsync);

    public void AddDisposable(IDisposable disposable) => _compositeAsyncDisposable.AddDisposable(disposable);

    public async ValueTask DisposeAsync()
    {
        // Only the first caller gets past this exchange, so children are disposed and Disposed is
        // raised at most once even under concurrent calls.
        if (Interlocked.Exchange(ref _isDisposed, 1) != 0)
        {
            return;
        }

        await DisposeAsync(true).ConfigureAwait(false);
        GC.SuppressFinalize(this);

        // notify if anyone is interested in a disposed notification
        var e = new AsyncEventArgs();
        // Handlers run after the children have been disposed, so a handler sees a fully cleaned-up
        // object.
        Disposed?.Invoke(this, e);
        // DisposeAsync does not complete until every handler that registered work on the args has
        // finished.
        await e.WaitForHandlers().ConfigureAwait(false);
    }

    /// <summary>
    /// CompareExchange with equal comparand and value is an atomic read; it never changes the flag.
    /// </summary>
    public bool IsDisposed => Interlocked.CompareExchange(ref _isDisposed, 1, 1) == 1;

    public event AsyncEventHandler? Disposed;

    protected virtual async ValueTask DisposeAsync(bool disposing)
    {
        if (disposing)
        {
            await _compositeAsyncDisposable.DisposeAsync().ConfigureAwait(false);
            // Clearing after disposal drops references so disposed children are not held alive by
            // this object.
            await _compositeAsyncDisposable.Clear().ConfigureAwait(false);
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
