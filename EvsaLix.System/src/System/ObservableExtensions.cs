namespace System
{
    using System.Reactive;
    using System.Reactive.Concurrency;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;

    /// <summary>
    /// Extensions to the IObservable interface
    /// </summary>
    public static class ObservableExtensions
    {
        /// <summary>
        /// Returns the observed source if it is not null. Otherwise the specified value is observed.
        /// </summary>
        /// <typeparam name="T">The type of object being pushed by the observable.</typeparam>
        /// <param name="observable">The underlying observable.</param>
        /// <param name="nullValue">The value, which should be pushed instead of null.</param>
        /// <returns>An observable</returns>
        public static IObservable<T> SelectIfNull<T>(this IObservable<T> observable, T nullValue) where T : class => observable.Select(v => v ?? nullValue);

        /// <summary>
        /// Returns the observed source if it is not null. Otherwise the specified value is observed.
        /// </summary>
        /// <typeparam name="T">The type of object being pushed by the observable.</typeparam>
        /// <param name="observable">The underlying observable.</param>
        /// <param name="nullValue">The value, which should be pushed instead of null.</param>
        /// <returns>An observable</returns>
        public static IObservable<T> SelectIfNull<T>(this IObservable<T?> observable, T nullValue) where T : struct => observable.Select(v => v ?? nullValue);

        /// <summary>
        /// Discards the data and observes just the progression of the pipeline.
        /// </summary>
        /// <typeparam name="T">The type of object being pushed by the observable.</typeparam>
        /// <param name="observable">The underlying observable.</param>
        /// <returns></returns>
        public static IObservable<Unit> Discard<T>(this IObservable<T> observable) => observable.Select(_ => Unit.Default);

        /// <summary>
        /// <para>Emits the most recently pushed value from the observable sequence, using a scheduler.</para>
        /// <para>When a new value is pushed while waiting for the scheduler, the old value is discarded.</para>
        /// </summary>
        /// <typeparam name="T">The type of object being pushed by the observable.</typeparam>
        /// <param name="source">The underlying sequence for the pipeline operation.</param>
        /// <param name="scheduler">The scheduler to run the pipeline on.</param>
        /// <returns></returns>
        public static IObservable<T> ObserveLatestOn<T>(
            this IObservable<T> source,
            IScheduler scheduler)
        {
            // Only the latest notification is kept. While a delivery is pending or running, newer
            // notifications overwrite the single slot rather than queue.
            return Observable.Create<T>(observer =>
            {
                var gate = new object();
                var active = false;
                var outsideNotification = default(Notification<T>);
                var cancelable = new MultipleAssignmentDisposable();
                // Materialize turns OnError and OnCompleted into values. They share the slot and
                // the scheduler with OnNext, and a terminal notification replaces a pending value.
                var disp = source.Materialize().Subscribe(thisNotification =>
                {
                    bool wasNotAlreadyActive;
                    lock (gate)
                    {
                        // Only a notification that arrives while idle schedules work. Later ones
                        // just replace the pending notification.
                        wasNotAlreadyActive = !active;
                        active = true;
                        outsideNotification = thisNotification;
                    }

                    if (wasNotAlreadyActive)
                    {
                        cancelable.Disposable = scheduler.Schedule(self =>
                        {
                            Notification<T> localNotification;
                            lock (gate)
                            {
                                localNotification = outsideNotification;
                                // Clearing the slot under the lock lets the re-check below detect
                                // a notification that arrived during delivery.
                                outsideNotification = null;
                            }

                            localNotification.Accept(observer);
                            bool hasOutsideNotification;
                            // active stays true while a newer notification waits, so producers
                            // never schedule a second drain. For example, if 2 and then 3 arrive
                            // while 1 is being delivered, the observer sees 1 and then 3.
                            lock (gate) hasOutsideNotification = active = outsideNotification != null;
                            if (hasOutsideNotification)
                                self();
                        });
                    }
                });

                // Disposing ends the source subscription and cancels any scheduled drain.
                return StableCompositeDisposable.Create(cancelable, disp);
            });
        }
    }
}
