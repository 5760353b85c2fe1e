using System.Reactive;
using System.Reactive.Linq;

namespace EvsaLix.Extensions;

/// <summary>
/// Provides a set of static methods to create an controlled disposal chain
/// of IAsyncDisposable objects.
/// </summary>
public static class AsyncDisposableExtensions
{
    /// <summary>
    /// Adds the item to the composite and hands it back, so creation and registration fit in one
    /// expression.
    /// </summary>
    public static async ValueTask<T> DisposeAsyncWith<T>(
        this T disposable,
        ICompositeAsyncDisposable compositeDisposable)
        where T : IAsyncDisposable
    {
        if (disposable == null)
        {
            throw new ArgumentNullException(nameof(disposable));
        }

        if (compositeDisposable == null)
        {
            throw new ArgumentNullException(nameof(compositeDisposable));
        }

        await compositeDisposable.AddDisposable(disposable).ConfigureAwait(false);

        return disposable;
    }

    public static async ValueTask<T> DisposeAsyncWith<T>(
        this T disposable,
        CompositeAsyncDisposable compositeDisposable)
        where T : IAsyncDisposable
    {
        if (disposable == null)
        {
            throw new ArgumentNullException(nameof(disposable));
        }

        if (compositeDisposable == null)
        {
            throw new ArgumentNullException(nameof(compositeDisposable));
        }

        await compositeDisposable.AddDisposable(disposable).ConfigureAwait(false);

        return disposable;
    }

    public static T DisposeWith<T>(
        this T disposable,
        ICompositeAsyncDisposable compositeDisposable)
        where T : IDisposable
    {
        if (disposable == null)
        {
            throw new ArgumentNullException(nameof(disposable));
        }

        if (compositeDisposable == null)
        {
            throw new ArgumentNullException(nameof(compositeDisposable));
        }

        compositeDisposable.AddDisposable(disposable);

        return disposable;
    }

    public static T DisposeWith<T>(
        this T disposable,
        CompositeAsyncDisposable compositeDisposable)
        where T : IDisposable
    {
        if (disposable == null)
        {
            throw new ArgumentNullException(nameof(disposable));
        }

        if (compositeDisposable == null)
        {
            throw new ArgumentNullException(nameof(compositeDisposable));
        }

        compositeDisposable.AddDisposable(disposable);

        return disposable;
    }

    public static async ValueTask<T> DisposeAsyncWith<T>(
        this T disposable,
        AsyncDisposableBase compositeDisposable)
        where T : IAsyncDisposable
    {
        if (disposable == null)
        {
            throw new ArgumentNullException(nameof(disposable));
        }

        if (compositeDisposable == null)
        {
            throw new ArgumentNullException(nameof(compositeDisposable));
        }

        await compositeDisposable.AddDisposable(disposable).ConfigureAwait(false);

        return disposable;
    }

    public static T DisposeWith<T>(
        this T disposable,
        AsyncDisposableBase compositeDisposable)
        where T : IDisposable
    {
        if (disposable == null)
        {
            throw new ArgumentNullException(nameof(disposable));
        }

        if (compositeDisposable == null)
        {
            throw new ArgumentNullException(nameof(compositeDisposable));
        }

        compositeDisposable.AddDisposable(disposable);

        return disposable;
    }

    /// <summary>
    /// When otherDisposable is not an ICompositeAsyncDisposable nothing is registered and the item
    /// is returned unchanged; the caller stays responsible for disposing it.
    /// </summary>
    public static async ValueTask<T> TryDisposeAsyncWith<T>(
        this T disposable,
        IAsyncDisposable otherDisposable)
        where T : IAsyncDisposable
    {
        if (otherDisposable is ICompositeAsyncDisposable otherComposite)
        {
            await otherComposite.AddDisposable(disposable).ConfigureAwait(false);
        }

        return disposable;
    }

    /// <summary>
    /// The sync item is wrapped in an async disposable so an async composite can own it; with no
    /// composite the item is returned unregistered.
    /// </summary>
    public static async ValueTask<T> TryDisposeWith<T>(this T disposable, IAsyncDisposable otherDisposable)
        where T : IDisposable
    {
        if (otherDisposable is ICompositeAsyncDisposable otherComposite)
        {
            await otherComposite
                .AddDisposable(
                    AsyncDisposable.Create(disposable, d =>
                    {
                        d.Dispose();
                        // Dispose already ran synchronously, so a completed ValueTask is returned.
                        return new ValueTask();
                    })).ConfigureAwait(false);
        }

        return disposable;
    }

    /// <summary>
    /// Provides an observable that can be used as the disposal signal for takeUntil
    /// operators. When the INotifyDisposed raises its Disposed event, the observable
    /// fires once and completes, which can be used a signal to stop an observable.
    /// This allows you to bind several observable chains to the lifetime of a particular
    /// object and have them all stop based on a single notification.
    /// </summary>
    /// <param name="notifyDisposed">The object to wait for disposed notifications.</param>
    /// <returns>
    /// An observable that fires and completes when the provided object indicates
    /// it has disposed.
    /// </returns>
    public static IObservable<Unit> WhenDisposed(this INotifyAsyncDisposed notifyDisposed) =>
        Observable.Create<Unit>(obs =>
        {
            // Raised at most once per source because DisposeAsync guards re-entry, so OnNext is
            // followed straight by OnCompleted.
            void NotifyDisposedOnDisposed(object sender, EventArgs args)
            {
                obs.OnNext(Unit.Default);
                obs.OnCompleted();
            }

            notifyDisposed.Disposed += NotifyDisposedOnDisposed;

            // Unsubscribing removes the handler so the observable does not keep a reference alive
            // on the source.
            return () => notifyDisposed.Disposed -= NotifyDisposedOnDisposed;
        });

    /// <summary>
    /// Attempts to cast the passed in object to IAsyncDisposable, we don't constraint
    /// on IAsyncDisposable because we want to calls this something that isn't
    /// necessarily disposable.
    /// </summary>
    /// <param name="possibleDisposable">
    /// The object to try to cast
    /// </param>
    public static ValueTask TryDisposeAsync(this object possibleDisposable)
    {
        // Async disposal is preferred when an object supports both interfaces, so the sync Dispose
        // is not also called.
        if (possibleDisposable is IAsyncDisposable disposable)
        {
            return disposable.DisposeAsync();
        }

        // If it's not an async disposable, check if it's synchronous and dispose
        // that instead. Technically it's a bug if something doesn't implement at least one.
        if (possibleDisposable is IDisposable synchronousDisposable)
        {
            synchronousDisposable.Dispose();
        }

        // Objects that implement neither interface, and null, end up here as a no-op.
        return new ValueTask();
    }

    /// <summary>
    /// Converts a possible disposable (value) into a disposable.
    /// </summary>
    /// <typeparam name="T">A placeholder for the possible disposable value.</typeparam>
    /// <param name="possibleDisposable">A possible disposable value.</param>
    /// <returns>System.IAsyncDisposable</returns>
    public static IAsyncDisposable AsAsyncDisposable<T>(this T possibleDisposable) =>
        possibleDisposable as IAsyncDisposable ?? AsyncDisposable.Empty;
}
