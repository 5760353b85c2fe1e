/*
 * Runs a WPF Application on its own background STA thread, which the constructor starts at once.
 * That thread creates the Application, then blocks on _startEvent until a Start overload has
 * stored either WpfOptions or a CompositionGraph and set the event. The caller spins for up to ten
 * seconds until RunApplication sets _running. RunApplication builds and initializes the main
 * window, then blocks in Application.Run. IsRunning and ApplicationRunning follow the window's
 * Loaded event, and Application.Exit clears IsRunning and raises ApplicationExited.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace EvsaLix.Composition
{
    // Inside the namespace, so it wins over the EvsaLix.Application namespace.
    using Application = System.Windows.Application;

    internal sealed class WpfThread : IDisposable
    {
        /// <summary>
        /// Upper bound each Start overload spins waiting for RunApplication to set _running;
        /// exceeding it throws TimeoutException.
        /// </summary>
        private static readonly TimeSpan RunWaitTimeout = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Read only in Stop, whose IsRunning check on this injected IWpfApplication decides
        /// whether a shutdown is dispatched.
        /// </summary>
        private readonly IWpfApplication _wpfContext;
        /// <summary>
        /// Holds the WPF thread in WpfThreadStart until a Start overload has stored its input; it
        /// is never reset, and the thread waits on it only once.
        /// </summary>
        private readonly ManualResetEventSlim _startEvent = new ManualResetEventSlim(false);
        /// <summary>
        /// Serializes the Start overloads so their field writes and spin waits do not interleave.
        /// </summary>
        private readonly object _startLock = new object();

        /// <summary>
        /// RunApplication uses the graph only when _wpfOptions is null.
        /// </summary>
        private CompositionGraph? _compositionGraph;
        /// <summary>
        /// Taken from the host start progress in Start(WpfOptions), fed 10%, 50% and 60% during
        /// window setup, and disposed when the window loads.
        /// </summary>
        private EvsaLix.IProgressContext? _progressContext;
        private Window? _window;
        private Application? _wpfApplication;
        private WpfOptions? _wpfOptions;

        /// <summary>
        /// The thread exists before any Start call, so the Application is already created when
        /// Start releases it; IsBackground keeps the thread from holding the process open.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Design",
            "CA2213:DisposableFieldsShouldBeDisposed",
            MessageId = "_startEvent",
            Justification = "Utility object")]
        public WpfThread(
            IWpfApplication wpfApplication)
        {
            _wpfContext = wpfApplication
                          ?? throw new ArgumentNullException(nameof(wpfApplication));

            Thread mainWindowThread = new Thread(WpfThreadStart)
            {
                IsBackground = true,
                Name = "MainWindowThread"
            };

            // WPF needs an STA thread, and the apartment state must be set before Start.
            mainWindowThread.SetApartmentState(ApartmentState.STA);
            mainWindowThread.Start();
        }

        /// <summary>
        /// Set on the WPF thread at the top of RunApplication; the Start overloads spin on it, so
        /// their wait ends before the window exists or loads.
        /// </summary>
        private bool _running;

        /// <summary>
        /// Becomes true when the main window raises Loaded, and false again on Application.Exit.
        /// </summary>
        public bool IsRunning { get; private set; }

        /// <summary>
        /// Only the reset event is disposed; the thread and the Application are left as they are.
        /// </summary>
        public void Dispose()
        {
            _startEvent?.Dispose();
        }

        public event EventHandler? ApplicationExited;

        public event EventHandler? ApplicationRunning;

        /// <summary>
        /// The first call stores the graph and releases the WPF thread; later calls apply the new
        /// graph's application and window initializers to the running Application and window.
        /// </summary>
        public void Start(CompositionGraph compositionGraph)
        {
            lock (_startLock)
            {
                _compositionGraph = compositionGraph ?? throw new ArgumentNullException(nameof(compositionGraph));

                if (!_running)
                {
                    _startEvent.Set();

                    // SpinUntil returns false once ten seconds pass with _running still false.
                    if (!SpinWait.SpinUntil(() => _running, RunWaitTimeout))
                    {
                        throw new TimeoutException("Timed out waiting for the wpf application to start");
                    }

                    return;
                }
            }

            // Already running: Invoke blocks until the work finishes on the UI thread. If the
            // Application or its Dispatcher is null, nothing runs.
            _wpfApplication?.Dispatcher?.Invoke(
                () =>
                {
                    WpfOptions wpfOptions = compositionGraph.GetInstance<WpfOptions>();

                    _wpfApplication!.ShutdownMode = wpfOptions.ShutdownMode;

                    IEnumerable<IWpfInitializer> wpfInitializers = compositionGraph.GetAllInstances<IWpfInitializer>();

                    wpfInitializers
                        .ForEach(i => i.Initialize(_wpfApplication!));

                    IEnumerable<IWpfWindowInitializer> mainWindowInitializers = compositionGraph.GetAllInstances<IWpfWindowInitializer>();

                    mainWindowInitializers
                        .ForEach(i => i.Initialize(_window!));

                    Application.Current!.MainWindow = _window;

                    // StartWith emits the current IsLoaded, so a window that has already loaded
                    // triggers at once. Where drops false, and Take(1) ends after the first true.
                    // The IsRunning check keeps ApplicationRunning from being raised a second
                    // time.
                    Observable
                        .FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                            h => _window!.Loaded += h,
                            h => _window!.Loaded -= h)
                        .Select(e => true)
                        .StartWith(_window!.IsLoaded)
                        .Where(v => v)
                        .Take(1)
                        .Subscribe(
                            _ =>
                            {
                                if (IsRunning)
                                {
                                    return;
                                }

                                IsRunning = true;

                                ApplicationRunning?.Invoke(this, EventArgs.Empty);
                            });
                });
        }

        /// <summary>
        /// Options and progress context are stored before the event is set because RunApplication
        /// reads both. On a repeat call _running is already true, so the wait ends at once and the
        /// new options are not applied.
        /// </summary>
        public void Start(WpfOptions wpfOptions)
        {
            lock (_startLock)
            {
                _wpfOptions = wpfOptions ?? throw new ArgumentNullException(nameof(wpfOptions));
                _progressContext = wpfOptions.HostStartProgress.GetProgressContext();
                _startEvent.Set();

                if (!SpinWait.SpinUntil(() => _running, RunWaitTimeout))
                {
                    throw new TimeoutException("Timed out waiting for the wpf application to start");
                }
            }
        }

        /// <summary>
        /// Shutdown is queued at ApplicationIdle priority, so pending dispatcher work runs first.
        /// Nothing happens if the injected application is not running or there is no Dispatcher.
        /// </summary>
        public async Task Stop()
        {
            if (_wpfContext.IsRunning)
            {
                if (_wpfApplication?.Dispatcher is not null)
                {
                    await _wpfApplication.Dispatcher.InvokeAsync(() => { _wpfApplication.Shutdown(); }, DispatcherPriority.ApplicationIdle);
                }
            }
        }

        /// <summary>
        /// Application.Run calls OnStartup, which runs the options' IWpfInitializer list with begin
        /// and end logging around each one, then lets the base class raise Startup.
        /// </summary>
        private class WpfApplication : Application
        {
            public WpfApplication(
                WpfThread thread)
            {
                _thread = thread ?? throw new ArgumentNullException(nameof(thread));
            }
            private readonly WpfThread _thread;

            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "OK.")]
            protected override void OnStartup(StartupEventArgs e)
            {
                WpfCompositionEventSource.Log.InitializeApplicationBegin();

                // On the graph path _wpfOptions is null, so nothing runs here; RunApplication
                // applies that path's initializers instead.
                _thread._wpfOptions
                    ?.WpfInitializers
                    ?.ForEach(
                        i =>
                        {
                            string initializerName = i.GetType().Name;

                            WpfCompositionEventSource.Log.ApplicationInitializerBegin(initializerName);

                            i.Initialize(this);

                            WpfCompositionEventSource.Log.ApplicationInitializerEnd(initializerName);
                        });

                base.OnStartup(e);

                WpfCompositionEventSource.Log.InitializeApplicationEnd();
            }
        }

        /// <summary>
        /// Called on the WPF thread through the dispatcher after _startEvent is set. It takes the
        /// options path if WpfOptions were stored, otherwise the graph path, otherwise it throws.
        /// Both paths set _running first, then build the window and block in Run until shutdown.
        /// </summary>
        private void RunApplication()
        {
            if (_wpfOptions is not null)
            {
                _running = true;

                _wpfApplication!.ShutdownMode = _wpfOptions.ShutdownMode;

                _progressContext!.HandleProgressChange(Progress.FromNormalizedPercentage(0.1));

                WpfCompositionEventSource.Log.LaunchMainWindowBegin();
                WpfCompositionEventSource.Log.CreateMainWindowBegin();

                _window = _wpfOptions.GetWindow();

                WpfCompositionEventSource.Log.CreateMainWindowEnd();

                // A window implementing ISplashWindow gets the host progress. When the splash also
                // serves as the main window, it is made visible and shown in the taskbar.
                if (_window is ISplashWindow splashWindow)
                {
                    splashWindow.UseHostProgress(_wpfOptions.HostStartProgress);

                    if (_wpfOptions.SplashOptions?.SplashIsAlsoMainWindow == true)
                    {
                        _window.Visibility = Visibility.Visible;
                        _window.ShowInTaskbar = true;
                    }
                }

                _progressContext.HandleProgressChange(Progress.FromNormalizedPercentage(0.5));

                WpfCompositionEventSource.Log.InitializeMainWindowBegin();

                _wpfOptions
                    .WpfWindowInitializers
                    .ForEach(
                        i =>
                        {
                            string initializerName = i.GetType().Name;

                            WpfCompositionEventSource.Log.MainWindowInitializerBegin(initializerName);

                            i.Initialize(_window);

                            WpfCompositionEventSource.Log.MainWindowInitializerEnd(initializerName);
                        });

                WpfCompositionEventSource.Log.InitializeMainWindowEnd();

                _progressContext.HandleProgressChange(Progress.FromNormalizedPercentage(0.6));

                _window.Loaded += (sender, args) =>
                {
                    // With splash disabled, a splash-capable window closes as soon as it loads.
                    // When the splash is also the main window, it closes on the dispatcher when
                    // the host progress stream completes; StartWith replays the current value, and
                    // the values themselves are ignored. In other cases nothing here closes it.
                    if (_wpfOptions.SplashOptions?.IsSplashEnabled != true)
                    {
                        (_window as ISplashWindow)?.Close();
                    }
                    else if (_wpfOptions.SplashOptions?.SplashIsAlsoMainWindow == true)
                    {
                        _wpfOptions.HostStartProgress.ProgressChanged.StartWith(_wpfOptions.HostStartProgress.Progress)
                            .Subscribe(
                                _ => { },
                                () =>
                                {
                                    _window.Dispatcher.Invoke(
                                        () =>
                                        {
                                            (_window as ISplashWindow)?.Close();
                                        },
                                        DispatcherPriority.Normal);
                                });
                    }

                    IsRunning = true;

                    ApplicationRunning?.Invoke(this, EventArgs.Empty);

                    // Ends the progress context after the 10, 50 and 60 percent steps.
                    _progressContext!.Dispose();

                    WpfCompositionEventSource.Log.ShowMainWindowEnd();
                };

                Application.Current!.MainWindow = _window;

                WpfCompositionEventSource.Log.ShowMainWindowBegin();

                // Blocks this dispatcher call until the application shuts down.
                _wpfApplication!.Run(_window);
            }
            else if (_compositionGraph is not null)
            {
                _running = true;

                // Follows the same steps as a repeat Start(CompositionGraph), except that the
                // window itself comes from the graph.
                WpfOptions wpfOptions = _compositionGraph.GetInstance<WpfOptions>();

                _wpfApplication!.ShutdownMode = wpfOptions.ShutdownMode;

                IEnumerable<IWpfInitializer> wpfInitializers = _compositionGraph.GetAllInstances<IWpfInitializer>();

                wpfInitializers
                    .ForEach(i => i.Initialize(_wpfApplication));

                _window = _compositionGraph.GetInstance<Window>();

                IEnumerable<IWpfWindowInitializer> mainWindowInitializers = _compositionGraph.GetAllInstances<IWpfWindowInitializer>();

                mainWindowInitializers
                    .ForEach(i => i.Initialize(_window));

                _window.Loaded += (sender, args) =>
                {
                    IsRunning = true;

                    ApplicationRunning?.Invoke(this, EventArgs.Empty);
                };

                Application.Current!.MainWindow = _window;

                _wpfApplication.Run(_window);
            }
            else
            {
                // Reached only if neither a WpfOptions nor a CompositionGraph was stored when the
                // thread was released.
                throw new InvalidOperationException("The wpf thread was told to start but was unable to create a window");
            }
        }

        private void WpfThreadStart()
        {
            // Continuations captured on this thread are posted back to its dispatcher.
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher));

            _wpfApplication = new WpfApplication(this);

            // Clears IsRunning on exit, so a later Stop sees the change through the injected
            // IWpfApplication if it mirrors this state.
            _wpfApplication.Exit += (s, e) =>
                                    {
                                        IsRunning = false;

                                        ApplicationExited?.Invoke(this, EventArgs.Empty);
                                    };

            WpfCompositionEventSource.Log.StartApplicationEnd();

            // Waits until a Start overload sets the event.
            _startEvent.Wait();

            // Runs RunApplication through the dispatcher at Normal priority; the call returns only
            // after Run ends.
            _wpfApplication.Dispatcher
                .Invoke(
                    RunApplication,
                    DispatcherPriority.Normal);
        }
    }
}
