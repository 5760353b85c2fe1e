/*
 * Runs shutter close and open operations that subclasses supply, on a worker task that the caller
 * waits on through WaitAndHandleCancellation. Each operation first reports Closing or Opening,
 * then reports the subclass's result, or Failed if it threw. IsShutterClosed changes only on
 * Ready. Every status change goes to the registered IShutterControlChange callbacks, which
 * CopyCallbacks can move to another ISupportServerChange.
 */
using System.Threading.Tasks;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces;
using Fenreria.Shared;
using Fenreria.TreePattern.Interfaces;
using ServerChangeCollection = Fenreria.Shared.ServerChangeCollection<M2.Interfaces.TableControl.IShutterControlChange>;

namespace M2.Shared
{
    public abstract class ShutterControl : IShutterControl
    {
        protected abstract ShutterStatus PerformShutterClose(TaskCanceler taskCanceler);
        protected abstract ShutterStatus PerformShutterOpen(TaskCanceler taskCanceler);

        /// <summary>
        /// Within this class it changes only when an operation ends in Ready; any other result
        /// keeps the previous value.
        /// </summary>
        public bool IsShutterClosed { get; protected set; }

        public ShutterStatus Status { get; private set; }

        public void CloseShutter(TaskCanceler taskCanceler)
        {
            // Turns the TaskCanceler into a CancellationToken for Task.Run and is disposed once
            // the wait returns.
            using (var ct = new TaskCancelerCancellationTokenWrapper(taskCanceler))
            {
                System.Threading.Tasks.Task.Run(() =>
                {
                    // Starts at Failed, so if PerformShutterClose throws, the finally block
                    // reports Failed.
                    ShutterStatus localStatus = ShutterStatus.Failed;
                    try
                    {
                        SetStatus(ShutterStatus.Closing);
                        localStatus = PerformShutterClose(taskCanceler);
                    }
                    finally
                    {
                        // Runs even on an exception, so a reported Closing is always followed by a
                        // final status.
                        SetStatus(localStatus);
                        if (localStatus == ShutterStatus.Ready)
                            IsShutterClosed = true;
                    }
                }, ct.Token).WaitAndHandleCancellation();
            }
        }

        public void OpenShutter(TaskCanceler taskCanceler)
        {
            using (var ct = new TaskCancelerCancellationTokenWrapper(taskCanceler))
            {
                System.Threading.Tasks.Task.Run(() =>
                {
                    // Same Failed default as the close path, applied to PerformShutterOpen.
                    ShutterStatus localStatus = ShutterStatus.Failed;
                    try
                    {
                        SetStatus(ShutterStatus.Opening);
                        localStatus = PerformShutterOpen(taskCanceler);
                    }
                    finally
                    {
                        SetStatus(localStatus);
                        if (localStatus == ShutterStatus.Ready)
                            IsShutterClosed = false;
                    }
                }, ct.Token).WaitAndHandleCancellation();
            }
        }

        #region ISupportServerChange
        private readonly ServerChangeCollection _callbacks = new ServerChangeCollection();

        public bool AddCallback(IServerChange callback)
        {
            // A callback of another type turns into null through the as-cast;
            // ServerChangeCollection decides what happens to it.
            return _callbacks.AddCallback(callback as IShutterControlChange);
        }

        public bool RemoveCallback(IServerChange callback)
        {
            return _callbacks.RemoveCallback(callback as IShutterControlChange);
        }

        /// <summary>
        /// Sends the current status to just this callback and ignores callbacks that are not
        /// IShutterControlChange.
        /// </summary>
        public void EventRefresh(IServerChange callback)
        {
            (callback as IShutterControlChange)?.StatusChanged(this);
        }

        /// <summary>
        /// Hands every callback to the target and refreshes each from the target's state, then
        /// clears this list, so this shutter notifies no one afterward.
        /// </summary>
        public void CopyCallbacks(ISupportServerChange supportServerChange)
        {
            foreach (var callback in _callbacks.GetCallbacks())
            {
                supportServerChange.AddCallback(callback);
                supportServerChange.EventRefresh(callback);
            }
            _callbacks.Clear();
        }
        #endregion

        /// <summary>
        /// Sets Status before notifying, so callbacks that read Status from the sender see the new
        /// value.
        /// </summary>
        protected void SetStatus(ShutterStatus s)
        {
            Status = s;
            _callbacks.CallAll(cb => cb.StatusChanged(this));
        }
    }
}
