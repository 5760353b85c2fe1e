namespace System.Threading
{
    /// <summary>
    /// A timer which is provided from a specific pool of threads from the <see cref="BackgroundTimerFactory"/>.
    /// </summary>
    public sealed class BackgroundTimer : ITimer, IDisposable
    {
        /// <summary>
        /// Disable and Dispose give up waiting after 10 seconds, even if a tick is still running.
        /// </summary>
        private static readonly TimeSpan TickWaitTime = TimeSpan.FromSeconds(10);
        /// <summary>
        /// Flags the flow running a tick, so a handler that calls Disable does not wait on its own
        /// tick.
        /// </summary>
        private static readonly AsyncLocal<bool> TickContext = new AsyncLocal<bool>();
        private readonly Timer _timer;

        /// <summary>
        /// Initializes an instance of the <see cref="BackgroundTimer"/> class.
        /// </summary>
        /// <param name="state">The state.</param>
        public BackgroundTimer(object state = null)
        {
            // Both due time and period start as infinite, so nothing fires until TickAtInterval.
            _timer = new Timer(
                WhenTimerTicks,
                state,
                Timeout.InfiniteTimeSpan,
                Timeout.InfiniteTimeSpan);
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // Disable runs first so that a running tick can finish before the timer is disposed.
            Disable();
            _timer.Dispose();
        }

        /// <inheritdoc/>
        public bool IsEnabled { get; private set; }

        /// <inheritdoc/>
        public void Disable()
        {
            _timer.Change(Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
            IsEnabled = false;
            WaitForTick();
        }
        private int _activeTicks;

        /// <inheritdoc/>
        public event EventHandler<TimerEventArgs> Tick;

        private TimeSpan _tickInterval;
        /// <inheritdoc/>
        public void TickAtInterval(TimeSpan interval, TimeSpan? firstTickDelay = default)
        {
            _tickInterval = interval;
            // A null firstTickDelay makes the first tick fire immediately.
            _timer.Change(firstTickDelay ?? TimeSpan.Zero, _tickInterval);
            IsEnabled = true;
        }

        /// <inheritdoc/>
        public DateTime CurrentTime => DateTime.Now;

        /// <summary>
        /// Waits for the tick operation to finish.
        /// </summary>
        private void WaitForTick()
        {
            if (TickContext.Value)
            {
                // We're within the timer's tick event. Call-backs within the tick event
                // are the only supported way to synchronously reset the time.
                return;
            }

            // The result of SpinUntil is ignored, so a timeout returns silently.
            SpinWait.SpinUntil(() => Volatile.Read(ref _activeTicks) == 0, TickWaitTime);
        }

        /// <summary>
        /// Proxies the timer tick operation.
        /// </summary>
        /// <param name="state">The state.</param>
        private void WhenTimerTicks(object state)
        {
            TimerEventArgs args = null;

            try
            {
                Interlocked.Increment(ref _activeTicks);
                TickContext.Value = true;
                args = new TimerEventArgs(state);

                Tick?.Invoke(this, args);
            }
            finally
            {
                Interlocked.Decrement(ref _activeTicks);
                TickContext.Value = false;

                // This runs after every handler has finished. It stops the timer but leaves
                // IsEnabled unchanged.
                if (args?.DisableTimer == true)
                {
                    _timer.Change(Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
                }
            }
        }
    }
}
