/*
 * Base for requests that ask a UI host to show something and then report how it ended. A request
 * moves once from pending to handled or to cancelled, and a cancel also marks it handled. The
 * state change, the release of all waiters and the Cleanup hook happen under one lock, and the
 * Cancelled and Handled events fire after it is released. Callers may block on Wait until that
 * change; on the WPF UI thread the dispatcher keeps pumping instead of freezing.
 */
using EvsaLix.UI.UserInput;
using System.Collections.Generic;
using System.Threading;

namespace EvsaLix.UI.Requests
{
    public abstract class UIRequest : IUIRequest
    {
        /// <summary>
        /// Guards the two state flags and the waiter list across threads.
        /// </summary>
        private readonly object _gate;
        /// <summary>
        /// Holds one event per Wait call in progress; each event is set when the request ends and
        /// is removed by its own Wait.
        /// </summary>
        private readonly List<ManualResetEventSlim> _handles;

        public System.DateTime TimeStamp { get; } = System.DateTime.Now;

        protected UIRequest(UserInputPriority priority, string host)
        {
            if (string.IsNullOrEmpty(host))
                throw new System.ArgumentException("Value cannot be null or empty.", nameof(host));

            _gate = new object();
            _handles = new List<ManualResetEventSlim>();

            this.Priority = priority;
            this.Host = host;
        }

        public UserInputPriority Priority { get; }

        public bool IsCancelled { get; private set; }

        public bool IsHandled { get; private set; }

        public string Host { get; }

        public void Cancel()
        {
            lock (this._gate)
            {
                // The first outcome wins: a handled request can no longer be cancelled, and a
                // repeated call does nothing.
                if (this.IsCancelled || this.IsHandled)
                {
                    return;
                }

                this.IsCancelled = true;
                this.IsHandled = true;
                foreach (var wait in this._handles)
                {
                    wait.Set();
                }

                // Cleanup runs while the lock is held, so an override must not block on another
                // thread that needs this lock.
                this.Cleanup();
            }

            // Events are raised after the lock is released, so handlers can call back into the
            // request. A cancel raises Cancelled and then Handled.
            this.Cancelled?.Invoke(this, System.EventArgs.Empty);
            this.Handled?.Invoke(this, System.EventArgs.Empty);
        }

        public event System.EventHandler Cancelled;

        public void Handle()
        {
            lock (this._gate)
            {
                if (this.IsHandled || this.IsCancelled)
                {
                    return;
                }

                this.IsHandled = true;
                foreach (var wait in this._handles)
                {
                    wait.Set();
                }

                this.Cleanup();
            }

            this.Handled?.Invoke(this, System.EventArgs.Empty);
        }

        public event System.EventHandler Handled;

        public void Send(UIRequestHub hub = null)
        {
            hub = hub ?? UIRequestHub.Default;
            hub.SendRequest(this);
        }

        public bool Wait() => this.Wait(-1);

        public bool Wait(int timeout)
        {
            // A blocking wait on the UI thread would stop the dispatcher. Instead the wait runs on
            // a pool thread, while PushFrame runs a nested message loop until that thread clears
            // the frame's Continue.
            if (System.Windows.Application.Current?.Dispatcher?.CheckAccess() == true)
            {
                bool result = false;
                var frame = new System.Windows.Threading.DispatcherFrame();

                System.Threading.Tasks.Task.Run(() =>
                {
                    using (var waitHandle = this.GetWaitHandle())
                    {
                        // A timeout of -1 waits forever; the result is false only when the timeout
                        // passes before the request ends.
                        result = (waitHandle as ManualResetEventSlim)?.Wait(timeout) ?? false;
                        frame.Continue = false;

                        lock (this._gate)
                        {
                            this._handles.Remove(waitHandle as ManualResetEventSlim);
                        }
                    }
                });

                System.Windows.Threading.Dispatcher.PushFrame(frame);

                // result is read only after PushFrame returns, and that happens only after the
                // pool thread has set result and cleared Continue.
                return result;
            }

            using (var waitHandle = this.GetWaitHandle())
            {
                var success = (waitHandle as ManualResetEventSlim)?.Wait(timeout) ?? false;

                lock (this._gate)
                {
                    this._handles.Remove(waitHandle as ManualResetEventSlim);
                }

                return success;
            }
        }

        protected virtual void Cleanup() { }

        private ManualResetEventSlim GetWaitHandle()
        {
            lock (this._gate)
            {
                // The event starts out set when the request has already ended, so a Wait made
                // after the outcome returns true at once.
                var waitHandle = new ManualResetEventSlim(this.IsHandled);
                this._handles.Add(waitHandle);

                return waitHandle;
            }
        }
    }
}
