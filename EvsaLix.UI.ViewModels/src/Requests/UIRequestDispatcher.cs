/*
 * Queues the requests meant for one host and shows them there one at a time, taking the
 * highest-priority pending request. Requests arrive from UIRequestHub.Default, filtered by the
 * host's name. When the host reports that it was hidden, the shown request is marked handled and
 * the next one is loaded. A cancelled request is dropped from its queue and, if it was shown,
 * replaced. All queue and current-request changes happen under one lock, and disposing cancels the
 * shown request and every queued one.
 */
using EvsaLix.Extensions;
using EvsaLix.UI.UserInput;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace EvsaLix.UI.Requests
{
    public class UIRequestDispatcher<T> : DisposableBase where T : UIRequest
    {
        /// <summary>
        /// Guards the queues and _currentRequest against hub delivery, host visibility changes and
        /// cancel callbacks.
        /// </summary>
        private readonly object _gate = new object();
        private readonly IUIRequestHost<T> _host;
        /// <summary>
        /// Holds one FIFO list per priority; the front of a list serves both for taking the next
        /// request and for putting a displaced request back first.
        /// </summary>
        private readonly Dictionary<UserInputPriority, LinkedList<T>> _queues = new Dictionary<UserInputPriority, LinkedList<T>>();
        /// <summary>
        /// Holds the request the host shows now, or null when nothing is shown.
        /// </summary>
        private T _currentRequest = null;

        public UIRequestDispatcher(IUIRequestHost<T> host)
        {
            this._host = host ?? throw new ArgumentNullException(nameof(host));

            this._queues[UserInputPriority.High] = new LinkedList<T>();
            this._queues[UserInputPriority.Normal] = new LinkedList<T>();
            this._queues[UserInputPriority.Low] = new LinkedList<T>();

            this.AddDisposable(this._host.VisibleChange
                .Where(visible => !visible)
                .Subscribe(_ =>
                {
                    lock (this._gate)
                    {
                        if (this._currentRequest != null)
                        {
                            // Handle raises Handled, not Cancelled, so the cancel handler does not
                            // run here; it is unhooked afterwards so the dispatcher no longer
                            // listens to the request.
                            this._currentRequest.Handle();
                            this._currentRequest.Cancelled -= this.WhenRequestIsCancelled;
                        }
                        this._currentRequest = null;
                        this.FindAndLoadNextRequest();
                    }
                }));

            this.AddDisposable(UIRequestHub.Default
                .NotifyOf<T>(this.HandleRequest,
                    request => request.Host == this._host.Name));

            this.AddDisposable(Disposable.Create(() =>
            {
                lock (this._gate)
                {
                    if (this._currentRequest != null)
                    {
                        // Unhooked first: the cancel handler would load the next request and
                        // clear the current one under this code.
                        this._currentRequest.Cancelled -= this.WhenRequestIsCancelled;
                        this._currentRequest.Cancel();
                    }
                    this._currentRequest = null;

                    // Requests are copied out and the queues emptied before any cancel. Each
                    // Cancel runs the cancel handler, which would otherwise remove the request
                    // from a list that is being iterated.
                    var ignore = this._queues.Values.SelectMany(q => q).ToList();
                    foreach (var queue in this._queues.Values)
                    {
                        queue.Clear();
                    }
                    this._queues.Clear();

                    foreach (var request in ignore)
                    {
                        request.Cancel();
                    }
                }
            }));
        }

        private void FindAndLoadNextRequest()
        {
            // Checks High, then Normal, then Low; FindNext drops stale cancelled or handled
            // entries along the way.
            var request = this.FindNext(this._queues[UserInputPriority.High]) ??
                this.FindNext(this._queues[UserInputPriority.Normal]) ??
                this.FindNext(this._queues[UserInputPriority.Low]);

            // A shown request that is still open competes with the candidate. If its Priority
            // compares lower, it goes back to the front of its queue and the candidate replaces
            // it. Otherwise, equal priority included, the candidate returns to the front of its
            // own queue and the shown request stays.
            if (request != null && this._currentRequest != null && !this._currentRequest.IsHandled)
            {
                if (this._currentRequest.Priority < request.Priority)
                {
                    this._queues[this._currentRequest.Priority].AddFirst(this._currentRequest);
                    // Clearing the current request here means LoadRequest shows the new request
                    // without calling Close on the host.
                    this._currentRequest = null;
                }
                else
                {
                    this._queues[request.Priority].AddFirst(request);
                    return;
                }
            }

            // With nothing pending, request is null: a current request that was cancelled gets its
            // host closed, and nothing replaces it.
            this.LoadRequest(request);
        }

        private T FindNext(LinkedList<T> queue)
        {
            while (queue.First != null)
            {
                var request = queue.First.Value;
                queue.RemoveFirst();

                // Stale entries are unhooked, so a later cancel of them does not call back into
                // this dispatcher.
                if (request.IsCancelled || request.IsHandled)
                {
                    request.Cancelled -= this.WhenRequestIsCancelled;
                }
                else
                {
                    return request;
                }
            }

            return null;
        }

        private void HandleRequest(T request)
        {
            lock (this._gate)
            {
                // A request that is already cancelled is not queued. Since its cancel already set
                // IsHandled, Handle does nothing here.
                if (request.IsCancelled)
                {
                    request.Handle();
                    return;
                }

                // The handler is hooked before queuing, so a cancel at any later point removes the
                // request or, if it is shown, replaces it.
                request.Cancelled += this.WhenRequestIsCancelled;
                this._queues[request.Priority].AddLast(request);

                this.FindAndLoadNextRequest();
            }
        }

        private void LoadRequest(T request)
        {
            if (this._currentRequest != null)
            {
                // Close runs only while a request is shown; the new request is shown after it.
                this._host.Close();
            }

            this._currentRequest = request;
            if (request != null)
            {
                this._host.Show(request);
            }
        }

        private void WhenRequestIsCancelled(object sender, EventArgs e)
        {
            if (!(sender is T request))
            {
                return;
            }

            var isCurrentRequest = false;
            lock (this._gate)
            {
                // Unhooking first means the handler runs once per request. Contains and Remove
                // each scan the list linearly.
                request.Cancelled -= this.WhenRequestIsCancelled;
                if (this._queues.ContainsKey(request.Priority) &&
                    this._queues[request.Priority].Contains(request))
                {
                    this._queues[request.Priority].Remove(request);
                }

                isCurrentRequest = request == this._currentRequest;

                // Only the shown request triggers a reload. FindAndLoadNextRequest then closes the
                // host, because this request is still current and is now handled.
                if (isCurrentRequest)
                {
                    this.FindAndLoadNextRequest();
                }
            }
        }
    }
}
