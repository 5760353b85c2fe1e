/*
 * Turns a request's Cancelled or Handled event into a sequence that emits one Unit per event. It
 * also emits one at once if the request was already in that state.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;

namespace EvsaLix.UI.Requests
{
    public static class UIRequestExtensions
    {
        public static IObservable<Unit> ObserveCancelled(this IUIRequest uiRequest)
        {
            // IsCancelled is read when this method is called, not on subscription, and a false
            // start value is filtered out. The sequence never completes on its own.
            return Observable.FromEventPattern(h => uiRequest.Cancelled += h, h => uiRequest.Cancelled -= h)
                             .Select(_ => true)
                             .StartWith(uiRequest.IsCancelled)
                             .Where(v => v)
                             .Select(_ => Unit.Default);
        }

        public static IObservable<Unit> ObserveHandled(this IUIRequest uiRequest)
        {
            return Observable.FromEventPattern(h => uiRequest.Handled += h, h => uiRequest.Handled -= h)
                             .Select(_ => true)
                             .StartWith(uiRequest.IsHandled)
                             .Where(v => v)
                             .Select(_ => Unit.Default);
        }
    }
}
