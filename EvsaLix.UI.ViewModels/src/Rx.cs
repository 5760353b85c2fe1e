using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace EvsaLix.UI {
    public static class Rx {
        /// <summary>
        /// This contains all methods from our Schedulers that ought to be public, but cannot be:
        /// i.e. those properties that contain scheduler references that can be modified.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S2386:Mutable fields should not be \"public static\"", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ConvertToAutoPropertyWithPrivateSetter")]
        public static class Schedulers {
            /// <summary>
            /// AsyncLocal overrides flow with the execution context. A scheduler set in one async
            /// flow, such as one test, is not seen by parallel flows.
            /// </summary>
            private static AsyncLocal<IScheduler?> _ui = new();
            private static AsyncLocal<IScheduler?> _threadPool = new();
            private static AsyncLocal<IScheduler?> _throttler = new();
            private static AsyncLocal<IScheduler?> _inline = new();

            // set to internal to fine tune unit tests to doing rx testing right, should not be public
            /// <summary>Gets the UI scheduler. This property uses platform-specific detection logic to return the correct scheduler instance. For example, on Windows Store it will return DispatcherScheduler.</summary>
            /// <value>The UI scheduler.</value>
            public static IScheduler UI {
                get {
                    // An override wins. Otherwise a running application gets the dispatcher-backed
                    // scheduler, and a test run gets CurrentThreadScheduler so work stays on the
                    // test's thread.
                    var ret = _ui.Value;
                    if(ret != null) {
                        return ret;
                    }

                    if(!IsRunningAsUnitTest) {
                        // WPF Special Snowflake time
                        return DeferredDispatcherScheduler;
                    }

                    IScheduler uiScheduler = CurrentThreadScheduler.Instance;
                    return uiScheduler;
                }
                internal set => _ui.Value = value;
            }

            /// <summary>Gets the task pool scheduler. This property uses platform-specific detection logic to return the correct scheduler instance. For example, on Windows Store it will return TaskPoolScheduler.</summary>
            /// <value>The task pool.</value>
            public static IScheduler Task {
                // The default hides ISchedulerLongRunning from the task pool scheduler, so
                // operators fall back to ordinary scheduling instead of long-running work.
                get => _threadPool.Value ?? TaskPoolScheduler;
                internal set => _threadPool.Value = value;
            }

            /// <summary>
            /// This property returns <see cref="Scheduler.Immediate"/>, which occurs on the UI thread in UI apps,
            /// and the origin thread in unit test apps.
            /// </summary>
            public static IScheduler Inline {
                get {
                    // Only Inline caches its default into the AsyncLocal, so later reads in the
                    // same flow return that cached instance.
                    var ret = _inline.Value ?? System.Reactive.Concurrency.Scheduler.Immediate;
                    _inline.Value ??= ret;
                    return ret;
                }
                internal set => _inline.Value = value;
            }

            /// <summary>
            /// This property returns the scheduler that is used for throttling.
            /// </summary>
            public static IScheduler Throttler {
                get => _throttler.Value ?? DefaultScheduler;
                internal set => _throttler.Value = value;
            }

            // This needs to be on its own class so the JIT doesn't try to eagerly load
            // WinRT types
            private static readonly IScheduler TaskPoolScheduler = System.Reactive.Concurrency.Scheduler.DisableOptimizations(System.Reactive.Concurrency.TaskPoolScheduler.Default, typeof(ISchedulerLongRunning));
            private static readonly IScheduler DefaultScheduler = System.Reactive.Concurrency.Scheduler.Default;
            /// <summary>
            /// Deferred so that Application.Current is read when work is scheduled, not during
            /// static initialization.
            /// </summary>
            private static readonly IScheduler DeferredDispatcherScheduler = new DeferredUIScheduler();
            private static bool? _isRunningAsUnitTest;
            /// <summary>
            /// Detection runs once and the result is cached for the rest of the process.
            /// </summary>
            private static bool IsRunningAsUnitTest => _isRunningAsUnitTest ??= UnitTestHelper.InUnitTestRunner();
        }

        internal static TimeSpan? OverridingChangeThrottleTime;
        private static readonly TimeSpan DefaultChangeThrottleTime = TimeSpan.FromMilliseconds(200.0);
        /// <summary>
        /// This is 200 ms unless an internal override is set.
        /// </summary>
        public static TimeSpan ChangeThrottleTime => OverridingChangeThrottleTime ?? DefaultChangeThrottleTime;

        internal static class UnitTestHelper
        {
            /// <summary>
            /// Check if we're running inside an NUnit or XUnit test by looking for the framework's engine Assembly in our stack.
            /// </summary>
            /// <returns><c>true</c> if this instance is in unit test runner; otherwise, <c>false</c>.</returns>
            public static bool InUnitTestRunner()
            {
                // Each name is matched as a substring of upper-cased assembly full names. For
                // example, "NUNIT" matches "NUNIT.FRAMEWORK, VERSION=...".
                var assemblyList = new[]
                {
                    "CSUNIT", "NUNIT", "XUNIT", "MBUNIT", "NBEHAVE", "VISUALSTUDIO.QUALITYTOOLS",
                    "MICROSOFT.VISUALSTUDIO.TESTPLATFORM", "FIXIE", "NCRUNCH"
                };

                // Any failure while scanning assemblies is treated as not running under a test
                // runner.
                try
                {
                    return SearchForAssembly(assemblyList);
                }
                catch (Exception)
                {
                    // continue
                }

                return false;
            }

            private static bool SearchForAssembly(IEnumerable<string> assemblyList)
            {
                var assemblies = AppDomain.CurrentDomain.GetAssemblies().Select(x => x.FullName.ToUpperInvariant());
                return assemblies.Any(x => assemblyList.Any(x.Contains));
            }
        }

        private sealed class DeferredUIScheduler : IScheduler {
            private readonly Lazy<UIScheduler> _actualScheduler;

            public DeferredUIScheduler() {
                // The dispatcher is captured once, on the first use while the application is
                // running.
                _actualScheduler = new Lazy<UIScheduler>(() => new UIScheduler(System.Windows.Application.Current.Dispatcher));
            }

            private IScheduler GetScheduler() {
                var dispatcher = System.Windows.Application.Current?.Dispatcher;

                // With no application, or with the dispatcher shutting down, work runs on the
                // calling thread instead of being posted to that dispatcher.
                return dispatcher != null && !dispatcher.HasShutdownStarted && !dispatcher.HasShutdownFinished
                    ? _actualScheduler.Value
                    : CurrentThreadScheduler.Instance;
            }

            public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action) =>
                GetScheduler().Schedule(state, action);

            public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action) =>
                GetScheduler().Schedule(state, dueTime, action);

            public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action) =>
                GetScheduler().Schedule(state, dueTime, action);

            /// <summary>
            /// Now follows the same per-call choice of scheduler.
            /// </summary>
            public DateTimeOffset Now => GetScheduler().Now;
        }

        /// <summary>
        /// The scheduler that we use internally to actually run things on the UI thread - this is basically our
        /// own flavor of DispatcherScheduler that is a little more friendly to run work immediately if we're
        /// on the UI thread.
        /// </summary>
        private class UIScheduler : LocalScheduler, ISchedulerPeriodic {
            public UIScheduler(Dispatcher dispatcher) {
                Dispatcher = dispatcher ?? throw new ArgumentNullException(nameof(dispatcher));
                Priority = DispatcherPriority.Normal;
            }

            public UIScheduler(Dispatcher dispatcher, DispatcherPriority priority) {
                Dispatcher = dispatcher ?? throw new ArgumentNullException(nameof(dispatcher));
                Priority = priority;
            }

            /// <summary>
            /// Returns an Rx DispatcherScheduler, not a UIScheduler. Throws on a thread that has no
            /// dispatcher.
            /// </summary>
            public static DispatcherScheduler Current {
                get {
                    var dispatcher = Dispatcher.FromThread(Thread.CurrentThread);

                    if(dispatcher == null) {
                        throw new InvalidOperationException("A dispatcher does not exist for the current thread");
                    }

                    return new DispatcherScheduler(dispatcher);
                }
            }

            /// <summary>Gets the dispatcher.</summary>
            /// <value>The dispatcher.</value>
            public Dispatcher Dispatcher { get; }

            /// <summary>Gets the dispatcher priority.</summary>
            /// <value>The dispatcher priority.</value>
            public DispatcherPriority Priority { get; }

            /// <summary>Schedules an action to be executed on the dispatcher.</summary>
            /// <typeparam name="TState">The type of the state passed to the scheduled action.</typeparam>
            /// <param name="state">State passed to the action to be executed.</param>
            /// <param name="action">Action to be executed.</param>
            /// <returns>The disposable object used to cancel the scheduled action (best effort).</returns>
            /// <exception cref="ArgumentNullException"><paramref name="action"/> is <c>null</c>.</exception>
            public override IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action) {
                if(action == null) {
                    throw new ArgumentNullException(nameof(action));
                }

                var d = new SingleAssignmentDisposable();

                // Work is always queued with BeginInvoke, even on the dispatcher thread. Disposing
                // the handle before it runs skips the action.
                Dispatcher.BeginInvoke(new Action(() => {
                    if(!d.IsDisposed) {
                        d.Disposable = action(this, state);
                    }
                }), Priority);

                return d;
            }

            /// <summary>Schedules an action to be executed after dueTime on the dispatcher.</summary>
            /// <typeparam name="TState">The type of the state passed to the scheduled action.</typeparam>
            /// <param name="state">State passed to the action to be executed.</param>
            /// <param name="action">Action to be executed.</param>
            /// <param name="dueTime">Relative time after which to execute the action.</param>
            /// <returns>The disposable object used to cancel the scheduled action (best effort).</returns>
            /// <exception cref="ArgumentNullException"><paramref name="action" /> is <c>null</c>.</exception>
            public override IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action) {
                if(action == null) {
                    throw new ArgumentNullException(nameof(action));
                }

                // Negative due times clamp to zero, and zero takes the plain queued path.
                dueTime = Scheduler.Normalize(dueTime);

                if(dueTime.Ticks == 0) {
                    return Schedule(state, action);
                }

                return ScheduleSlow(state, dueTime, action);
            }

            private IDisposable ScheduleSlow<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action) {
                // At first this holds the cancel action. When the timer fires, it is replaced by
                // the action's result, so a later dispose reaches that result.
                var cancelable = new MultipleAssignmentDisposable();

                var timer = new DispatcherTimer(Priority, Dispatcher);

                timer.Tick += (s, e) => {
                    // The tick and cancel paths both take the timer with Interlocked.Exchange.
                    // Whichever gets it first wins, so the action runs at most once and never
                    // after cancellation.
                    var currentTimer = Interlocked.Exchange(ref timer, null);
                    if(currentTimer != null) {
                        try {
                            cancelable.Disposable = action(this, state);
                        } finally {
                            // We always just create a new timer instead of rescheduling.
                            // If a user abandons a timer (by stopping it without ever
                            // calling Stop), then holding a native resource here would
                            // lead to bugs.
                            currentTimer.Stop();
                            action = null;
                        }
                    }
                };

                timer.Interval = dueTime;
                timer.Start();

                cancelable.Disposable = Disposable.Create(() => {
                    var currentTimer = Interlocked.Exchange(ref timer, null);
                    if(currentTimer != null) {
                        currentTimer.Stop();
                        // Swaps in a no-op so the closure no longer holds the caller's delegate.
                        action = static (_, _) => Disposable.Empty;
                    }
                });

                return cancelable;
            }

            /// <summary>Schedules a periodic piece of work on the dispatcher.</summary>
            /// <typeparam name="TState">The type of the state passed to the scheduled action.</typeparam>
            /// <param name="state">Initial state passed to the action upon the first iteration.</param>
            /// <param name="period">Period for running the work periodically.</param>
            /// <param name="action">Action to be executed, potentially updating the state.</param>
            /// <returns>The disposable object used to cancel the scheduled recurring action (best effort).</returns>
            /// <exception cref="ArgumentOutOfRangeException"><paramref name="period" /> is less than <see cref="TimeSpan" />.Zero.</exception>
            [System.Diagnostics.CodeAnalysis.SuppressMessage(
                "Major Code Smell",
                "S1941:Assignments should not be made from within sub-expressions",
                Justification = "Reviewed.")]
            public IDisposable SchedulePeriodic<TState>(TState state, TimeSpan period, Func<TState, TState> action) {
                if(period < TimeSpan.Zero) {
                    throw new ArgumentOutOfRangeException(nameof(period));
                }

                if(action == null) {
                    throw new ArgumentNullException(nameof(action));
                }

                var timer = new DispatcherTimer(Priority, Dispatcher);

                // Each tick's result becomes the input state of the next tick.
                var state1 = state;
                timer.Tick += (_, _) => state1 = action(state1);
                timer.Interval = period;
                timer.Start();

                return Disposable.Create(() => {
                    var currentTimer = Interlocked.Exchange(ref timer, null);
                    if(currentTimer != null) {
                        currentTimer.Stop();
                        // Replaces the delegate with identity so the original is no longer
                        // referenced.
                        action = static x => x;
                    }
                });
            }
        }
    }
}
