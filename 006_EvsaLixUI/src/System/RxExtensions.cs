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
    }
}
