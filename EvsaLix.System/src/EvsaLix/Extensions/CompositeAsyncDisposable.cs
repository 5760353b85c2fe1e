namespace EvsaLix.Extensions;

/// <summary>
/// Holds async and synchronous disposables and disposes them together, in the order they were
/// added. Items added after the composite is disposed are disposed at once.
/// </summary>
public sealed class CompositeAsyncDisposable : ICompositeAsyncDisposable, IAsyncCancelable
{
    private readonly List<IAsyncDisposable> _disposables = new();
    private readonly object _gate = new();
    private bool _isDisposed;

    public CompositeAsyncDisposable()
    {
    }

    public CompositeAsyncDisposable(IEnumerable<IAsyncDisposable> disposables)
    {
        _disposables.AddRange(disposables ?? throw new ArgumentNullException(nameof(disposables)));
    }

    public bool IsDisposed
    {
        get
        {
            lock (_gate)
            {
                return _isDisposed;
            }
        }
    }

    public bool Contains(IAsyncDisposable disposable)
    {
        lock (_gate)
        {
            return _disposables.Contains(disposable);
        }
    }

    public ValueTask AddDisposable(IAsyncDisposable disposable)
    {
        if (disposable == null)
        {
            throw new ArgumentNullException(nameof(disposable));
        }

        lock (_gate)
        {
            if (!_isDisposed)
            {
                _disposables.Add(disposable);
                return new ValueTask();
            }
        }

        return disposable.DisposeAsync();
    }

    public void AddDisposable(IDisposable disposable)
    {
        if (disposable == null)
        {
            throw new ArgumentNullException(nameof(disposable));
        }

        lock (_gate)
        {
            if (!_isDisposed)
            {
                _disposables.Add(new DisposableAdapter(disposable));
                return;
            }
        }

        disposable.Dispose();
    }

    public ValueTask DisposeAsync()
    {
        lock (_gate)
        {
            if (_isDisposed)
            {
                return new ValueTask();
            }

            _isDisposed = true;
        }

        // Nothing is added once the flag is set, so Clear disposes exactly the items held now.
        return Clear();
    }

    /// <summary>
    /// Disposes and removes the items held now; the composite stays usable.
    /// </summary>
    public async ValueTask Clear()
    {
        IAsyncDisposable[] items;
        lock (_gate)
        {
            items = _disposables.ToArray();
            _disposables.Clear();
        }

        foreach (var item in items)
        {
            await item.DisposeAsync().ConfigureAwait(false);
        }
    }

    private sealed class DisposableAdapter(IDisposable disposable) : IAsyncDisposable
    {
        public ValueTask DisposeAsync()
        {
            disposable.Dispose();
            return new ValueTask();
        }
    }
}
