/*
 * Runs a WPF application on a WpfThread and re-raises that thread's ApplicationRunning and
 * ApplicationExited events with itself as sender. Starting happens in two phases that share one
 * thread: Start(WpfOptions) creates the thread and Start(CompositionGraph) reuses it.
 */
using System;
using System.Threading.Tasks;

namespace EvsaLix.Composition
{
    /// <summary>
    /// Summary for WpfApplication
    /// </summary>
    public sealed class WpfApplication : IWpfApplication, IDisposable
    {
        private WpfThread _mainWindowThread;

        public event EventHandler ApplicationRunning;

        public event EventHandler ApplicationExited;

        public void Start(CompositionGraph compositionGraph)
        {
            // A thread is created here only when the options overload has not already done so, so
            // StartApplicationBegin is not logged a second time.
            if (_mainWindowThread == null)
            {
                WpfCompositionEventSource.Log.StartApplicationBegin();

                _mainWindowThread = new WpfThread(this);
                _mainWindowThread.ApplicationExited += (sender, args) => ApplicationExited?.Invoke(this, EventArgs.Empty);
                _mainWindowThread.ApplicationRunning += (sender, args) => ApplicationRunning?.Invoke(this, EventArgs.Empty);
            }
            _mainWindowThread.Start(compositionGraph);
        }

        public void Start(WpfOptions wpfOptions)
        {
            WpfCompositionEventSource.Log.StartApplicationBegin();

            this._mainWindowThread = new WpfThread(this);
            this._mainWindowThread.ApplicationExited += (sender, args) => ApplicationExited?.Invoke(this, EventArgs.Empty);
            this._mainWindowThread.ApplicationRunning += (sender, args) => ApplicationRunning?.Invoke(this, EventArgs.Empty);
            this._mainWindowThread.Start(wpfOptions);
        }

        public Task Stop()
        {
            // Requires a prior Start; before one, _mainWindowThread is null.
            return _mainWindowThread.Stop();
        }

        /// <summary>
        /// Reports false before any Start.
        /// </summary>
        public bool IsRunning => _mainWindowThread?.IsRunning ?? false;

        public void Dispose()
        {
            _mainWindowThread?.Dispose();
        }
    }
}
