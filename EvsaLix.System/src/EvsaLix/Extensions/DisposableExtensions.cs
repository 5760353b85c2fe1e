using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace EvsaLix.Extensions;

/// <summary>
/// Provides a set of static methods to create an controlled disposal chain
/// of IDisposable objects.
/// </summary>
public static class DisposableExtensions
{
    public static T DisposeWith<T>(
        this T disposable,
        ICompositeDisposable compositeDisposable)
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

    public static T TryDisposeWith<T>(this T disposable, IDisposable otherDisposable)
        where T : IDisposable
    {
        // When otherDisposable matches neither case, including null, nothing is registered and the
        // caller keeps ownership.
        switch (otherDisposable)
        {
            // The interface case is checked first; a CompositeDisposable only reaches the next
            // case when it does not implement ICompositeDisposable.
            case ICompositeDisposable compositeDisposable:
                compositeDisposable.AddDisposable(disposable);
                break;
            case CompositeDisposable composite:
                composite.Add(disposable);
                break;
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
    public static IObservable<Unit> WhenDisposed(this INotifyDisposed notifyDisposed) =>
        Observable.Create<Unit>(obs =>
        {
            void NotifyDisposedOnDisposed(object sender, EventArgs args)
            {
                obs.OnNext(Unit.Default);
                obs.OnCompleted();
            }

            notifyDisposed.Disposed += NotifyDisposedOnDisposed;

            // Unsubscribing on disposal stops the source from holding this observer after the
            // subscription ends.
            return () => { notifyDisposed.Disposed -= NotifyDisposedOnDisposed; };
        });

    /// <summary>
    /// Attempts to cast the passed in object to IDisposable, we don't constraint
    /// on IDisposable because we want to calls this something that isn't
    /// necessarily disposable.
    /// </summary>
    /// <param name="possibleDisposable">
    /// The object to try to cast
    /// </param>
    public static void TryDispose(this object possibleDisposable)
    {
        // Null and non-disposable objects are ignored without error.
        if (possibleDisposable is IDisposable disposable)
        {
            disposable.Dispose();
        }
    }

    /// <summary>
    /// Converts a possible disposable (value) into a disposable.
    /// </summary>
    /// <typeparam name="T">A placeholder for the possible disposable value.</typeparam>
    /// <param name="possibleDisposable">A possible disposable value.</param>
    /// <returns>System.IDisposable</returns>
    public static IDisposable AsDisposable<T>(this T possibleDisposable) =>
        possibleDisposable as IDisposable ?? Disposable.Empty;
}
