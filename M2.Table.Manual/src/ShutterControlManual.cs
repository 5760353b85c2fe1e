/*
 * Shutter control with no shutter of its own. It starts closed, and on open or close it passes the
 * request to each registered override in the order they were added. Overrides live in a list
 * guarded by a private lock, and duplicates are ignored. The same lock covers both list edits and
 * the open and close loops. Both operations report Ok whatever the overrides do.
 */
using System.Collections.Generic;
using M2.Interfaces.TableControl;
using M2.Shared;
using Fenreria.Interfaces;

namespace M2.Table.Manual
{
    public class ShutterControlManual : ShutterControl, IShutterOverrideable
    {
        /// <summary>
        /// Because one lock covers edits and iteration, a foreach never sees the list change
        /// partway through.
        /// </summary>
        private readonly object _overrideLock = new object();
        private readonly List<IShutterOverride> _overrides = new List<IShutterOverride>();

        public ShutterControlManual()
        {
            IsShutterClosed = true; // start with shutter closed
        }

        public void AddOverride(IShutterOverride shutterOverride)
        {
            lock (_overrideLock)
            {
                // The Contains check keeps each override at most once, so each one is called only
                // once per open or close.
                if (!_overrides.Contains(shutterOverride))
                {
                    _overrides.Add(shutterOverride);
                }
            }
        }

        public void RemoveOverride(IShutterOverride shutterOverride)
        {
            lock (_overrideLock)
            {
                // Removing an override that was never added does nothing.
                if (_overrides.Contains(shutterOverride))
                {
                    _overrides.Remove(shutterOverride);
                }
            }
        }

        /// <summary>
        /// The lock is held while overrides run, so Add or Remove from inside an override call
        /// would block other threads until it returns. Cancellation skips the remaining overrides
        /// but still reports Ok.
        /// </summary>
        protected override ShutterStatus PerformShutterClose(TaskCanceler taskCanceler)
        {
            lock (_overrideLock)
            {
                foreach (IShutterOverride shutterOverride in _overrides)
                {
                    // The check runs only between overrides, so a call that is already running is
                    // not interrupted here.
                    if (taskCanceler.IsCancellationRequested)
                    {
                        break;
                    }
                    shutterOverride.Close(this, taskCanceler);
                }
            }
            return ShutterStatus.Ok;
        }

        protected override ShutterStatus PerformShutterOpen(TaskCanceler taskCanceler)
        {
            lock (_overrideLock)
            {
                foreach (IShutterOverride shutterOverride in _overrides)
                {
                    if (taskCanceler.IsCancellationRequested)
                    {
                        break;
                    }
                    // Mirrors close: same lock, same order and same cancellation check.
                    shutterOverride.Open(this, taskCanceler);
                }
            }
            return ShutterStatus.Ok;
        }
    }
}
