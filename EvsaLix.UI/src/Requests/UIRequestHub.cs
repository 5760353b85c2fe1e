/*
 * Routes UI requests from senders to subscribers through one Rx subject, wrapped so that OnNext
 * calls from different threads are serialized. SendRequest pushes a request to every current
 * subscriber. NotifyOf subscribes to requests of one type, with an optional filter and per-item
 * error handling. Default is a lazily created shared hub with thread-safe creation, and
 * GetCorrectHub falls back to it when no hub is given.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace EvsaLix.UI.Requests
{
    public sealed class UIRequestHub : IDisposable, IObservable<IUIRequest>
    {
        private static readonly Lazy<UIRequestHub> DefaultHub = new Lazy<UIRequestHub>(() => new UIRequestHub(), isThreadSafe: true);

        private Subject<IUIRequest>? _requestSubject;
        private ISubject<IUIRequest, IUIRequest>? _synchronizedSubject;

        public UIRequestHub()
        {
            _requestSubject = new Subject<IUIRequest>();
            _synchronizedSubject = Subject.Synchronize(_requestSubject);
        }

        public static UIRequestHub Default => DefaultHub.Value;

        /// <summary>
        /// A second call does nothing. After disposal, SendRequest and Subscribe must not be
        /// called, because both fields are null.
        /// </summary>
        public void Dispose()
        {
            if (_requestSubject != null)
            {
                _requestSubject.Dispose();
                _requestSubject = null;
                _synchronizedSubject = null;
            }
        }

        public IDisposable NotifyOf<T>(Action<T> action)
        {
            return NotifyOf(action, null, null);
        }

        public IDisposable NotifyOf<T>(Action<T> action, Func<T, bool>? filter = null, Action<T, Exception>? errorHandler = null)
        {
            // OfType passes only requests assignable to T, so subscribing to an interface receives
            // every request that implements it.
            var observable = this.OfType<T>();

            if (filter != null)
            {
                observable = observable.Where(filter);
            }

            // With a handler, an exception from action is caught per request and the subscription
            // keeps receiving. Without a handler, the exception is not caught here.
            if (errorHandler != null)
            {
                return observable.Subscribe(t =>
                {
                    try
                    {
                        action(t);
                    }
                    catch (Exception ex)
                    {
                        errorHandler(t, ex);
                    }
                });
            }
            else
            {
                return observable.Subscribe(action);
            }
        }

        public void SendRequest(IUIRequest request)
        {
            _synchronizedSubject!.OnNext(request);
        }

        public IDisposable Subscribe(IObserver<IUIRequest> observer)
        {
            return _synchronizedSubject!.Subscribe(observer);
        }

        public static UIRequestHub GetCorrectHub(UIRequestHub? hub)
        {
            if (hub == null)
            {
                return Default;
            }

            return hub;
        }
    }
}
