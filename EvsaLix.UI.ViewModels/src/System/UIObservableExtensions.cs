using static EvsaLix.UI.Rx;
using System.Reactive.Linq;

namespace System
{
    public static class UIObservableExtensions
    {
        /// <summary>
        /// Mostly used to defer subscriptions until load/intialization is complete. 
        /// Due to the way we are caching our reports if this was a hot observable the report would be regenerated and saved twice
        /// </summary>
        public static IObservable<T> ObserveOnInlineScheduler<T>(this IObservable<T> observable)
        {
            // Inline scheduling runs the observer on the producing thread.
            return observable.ObserveOn(Schedulers.Inline);
        }

        /// <summary>
        /// Mostly used to move the context off of the UI thread. 
        /// </summary>
        public static IObservable<T> ObserveOnTaskScheduler<T>(this IObservable<T> observable)
        {
            return observable.ObserveOn(Schedulers.Task);
        }

        /// <summary>
        /// Mostly Used to move the context to the UI thread. 
        /// Also Manually switch to UI context for updating the UI. Most of our framework extensions wrap the 
        /// subscription call in the UI dispatcher, but it is better to explicitly switch if you know you are updating the UI
        /// </summary>
        public static IObservable<T> ObserveOnUIScheduler<T>(this IObservable<T> observable)
        {
            return observable.ObserveOn(Schedulers.UI);
        }

        /// <summary>
        /// Only the last value in a quiet period of ChangeThrottleTime is passed on, so rapid
        /// typing produces one update rather than one per keystroke.
        /// </summary>
        public static IObservable<T> DebounceUserInput<T>(this IObservable<T> observable)
        {
            // A dedicated throttling scheduler is used, so values arrive off the caller's thread.
            // Switch to the UI scheduler before touching controls.
            return observable.Throttle(ChangeThrottleTime, Schedulers.Throttler);
        }
    }
}
