using System.Reactive.Linq;

namespace System
{
    public static class RxExtensions
    {
        /// <summary>
        /// The error handler receives exceptions thrown by onNext, and the subscription stays alive
        /// afterwards. Errors signalled by the source itself do not go to this handler.
        /// </summary>
        public static IDisposable SubscribeWithErrorHandling<T>(this IObservable<T> observable, Action<T> onNext, Action<Exception> errorHandler)
        {
            // A null source is rejected here so the failure does not surface later inside
            // Subscribe.
            if (observable == null) { throw new ArgumentNullException(nameof(observable)); }

            return observable.Subscribe(v =>
            {
                try
                {
                    onNext(v);
                }
                catch (Exception e)
                {
                    errorHandler(e);
                }
            });
        }

        /// <summary>
        /// Runs the async handler for each value, one at a time in arrival order: a value waits
        /// until the handler for the one before it has finished.
        /// </summary>
        public static IDisposable SubscribeAsync<T>(this IObservable<T> observable, Func<T, Task> onNext)
        {
            return observable.Select(v => Observable.FromAsync(() => onNext(v))).Concat().Subscribe();
        }
    }
}
