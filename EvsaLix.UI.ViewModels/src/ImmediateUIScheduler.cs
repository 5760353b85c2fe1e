/*
 * Runs Rx scheduled work through a dispatcher invoker, exposed as one shared Instance. Both outer
 * Schedule overloads hand the action a fresh AsyncLockScheduler, so any work the action schedules
 * from inside is queued behind an AsyncLock and runs one item at a time instead of going back
 * through the invoker. The delayed overloads wait by blocking the calling thread with
 * Thread.Sleep, and the nested one measures the wait with a DefaultStopwatch started when the work
 * is queued.
 */
using System;
using System.Diagnostics;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Threading;
using System.Windows;
using EvsaLix.Extensions;

namespace EvsaLix.UI {
    /// <summary>
    /// Identical to  <see cref="DispatcherScheduler"/> except the TaskPool task is not canceled. <br/>
    /// Keeping this as a blocking task causes Bugs on shutdown.
    /// </summary>
    public sealed class ImmediateUIScheduler : LocalScheduler {
        private readonly DispatcherInvoker _invoker;

        private ImmediateUIScheduler(DispatcherInvoker invoker) {
            _invoker = invoker;
        }

        /// <summary>
        /// Gets a <see cref="IScheduler"/> instance that schedules units of work on the provided <see cref="Dispatcher"/>.
        /// </summary>
        public static ImmediateUIScheduler Instance { get; } = new(UserInterfaceTask.OnMain);

        public override IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action) {
            if(action == null) {
                throw new ArgumentNullException(nameof(action));
            }

            // Each call gets its own AsyncLockScheduler, so separate scheduled items never share a
            // lock queue; the null-forgiving operator passes the invoker's result back as the
            // IDisposable.
            return _invoker.Invoke(() => action(new AsyncLockScheduler(), state))!;
        }

        public override IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action) {
            if(action == null) {
                throw new ArgumentNullException(nameof(action));
            }

            // A negative delay becomes zero and skips the sleep; a positive one blocks whichever
            // thread called Schedule before the action reaches the invoker.
            dueTime = Normalize(dueTime);
            if(dueTime.Ticks > 0) {
                Thread.Sleep(Normalize(dueTime));
            }

            return _invoker.Invoke(() => action(new AsyncLockScheduler(), state))!;
        }

        private static TimeSpan Normalize(TimeSpan dueTime) {
            if(dueTime < TimeSpan.Zero) {
                return TimeSpan.Zero;
            }

            return dueTime;
        }

        private sealed class AsyncLockScheduler : LocalScheduler, IDisposable {
            private AsyncLock? _asyncLock;

            public override IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action) {
                if(action == null) {
                    throw new ArgumentNullException(nameof(action));
                }

                var d = new SingleAssignmentDisposable();
                // The lock is created on first use. AsyncLock.Wait runs the action at once if
                // nothing else holds the lock, otherwise queues it for the thread already running,
                // so nested schedules run after the current one finishes.
                _asyncLock ??= new AsyncLock();
                _asyncLock.Wait(() => {
                    // Disposing the returned handle before the queued action starts cancels it.
                    if(d.IsDisposed) {
                        return;
                    }

                    d.Disposable = action(this, state);
                });

                return d;
            }

            // ReSharper disable once CognitiveComplexity
            public override IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action) {
                if(action == null) {
                    throw new ArgumentNullException(nameof(action));
                }

                if(dueTime.Ticks <= 0) {
                    return Schedule(state, action);
                }

                // Started before queuing so time spent waiting on the lock counts toward the
                // delay: with a 100 ms due time and 30 ms spent queued, the sleep is 70 ms; after
                // 120 ms queued, dt is negative and the action runs at once.
                var timer = new DefaultStopwatch();
                var d = new SingleAssignmentDisposable();
                _asyncLock ??= new AsyncLock();
                _asyncLock.Wait(() => {
                    if(d.IsDisposed) {
                        return;
                    }

                    var dt = dueTime - timer.Elapsed;
                    if(dt.Ticks > 0) {
                        Thread.Sleep(Normalize(dt));
                    }

                    // Checked again because the handle may be disposed during the sleep.
                    if(d.IsDisposed) {
                        return;
                    }

                    d.Disposable = action(this, state);
                });

                return d;
            }

            public void Dispose() {
                _asyncLock!.Dispose();
            }
        }

        private class DefaultStopwatch : IStopwatch {
            private readonly Stopwatch _sw;

            public DefaultStopwatch() {
                _sw = Stopwatch.StartNew();
            }

            public TimeSpan Elapsed => _sw.Elapsed;
        }
    }
}
