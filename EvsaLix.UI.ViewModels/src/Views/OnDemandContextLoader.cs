/*
 * Wraps an on-demand UI loader element: state, change streams and the show, hide, enable and
 * disable calls pass straight through to the inner loader, while the wrapper keeps its own set of
 * disposables. Unload disposes that set, starts a new one and then unloads the inner loader, so
 * the wrapper can be loaded again. DisposeAsync disposes the current set and then tries to dispose
 * the inner loader.
 */
using EvsaLix.Extensions;

namespace EvsaLix.UI.Views;

internal sealed class OnDemandContextLoader : IOnDemandUILoaderElement, IAsyncDisposable
{
    private CompositeAsyncDisposable _disposables = new();

    public OnDemandContextLoader(IOnDemandUILoaderElement loader)
    {
        Loader = loader;
    }

    public async ValueTask DisposeAsync()
    {
        // The local disposables are released before the inner loader is disposed.
        await _disposables.DisposeAsync().ConfigureAwait(false);
        await Loader.TryDisposeAsync().ConfigureAwait(false);
    }

    public ValueTask AddDisposable(IAsyncDisposable disposable)
    {
        return _disposables.AddDisposable(disposable);
    }

    public void AddDisposable(IDisposable disposable)
    {
        _disposables.AddDisposable(disposable);
    }

    internal IOnDemandUILoaderElement Loader { get; }
    public IObservable<bool> VisibleChange => Loader.VisibleChange;

    public IObservable<bool> EnabledChange => Loader.EnabledChange;

    public bool IsVisible => Loader.IsVisible;

    public bool IsEnabled => Loader.IsEnabled;

    public Task Disable()
    {
        return Loader.Disable();
    }

    public Task Enable()
    {
        return Loader.Enable();
    }

    public Task Hide()
    {
        return Loader.Hide();
    }

    public Task Show()
    {
        return Loader.Show();
    }

    public async Task Unload()
    {
        // Unload disposes the local disposables and starts a fresh set, so the wrapper can be
        // loaded again.
        var disposables = _disposables;
        // The set is swapped before the awaited disposal, so anything added while the old set is
        // being disposed goes into the new set.
        _disposables = new();
        await disposables.DisposeAsync().ConfigureAwait(false);
        await Loader.Unload().ConfigureAwait(false);
    }

    public Task Load(IOnDemandUIBuilderVisitor visitor)
    {
        // The visitor receives the wrapper rather than the inner loader, so what it registers is
        // held in this wrapper's disposables.
        return visitor.Load(this);
    }

    /// <summary>
    /// Reflects only the current set; after Unload it is false again, because a new set replaced
    /// the disposed one.
    /// </summary>
    public bool IsDisposed => _disposables.IsDisposed;
}
