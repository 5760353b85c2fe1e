namespace System.Threading
{
    /// <summary>
    /// Extension methods to the <see cref="ITimer"/> interface.
    /// </summary>
    public static class TimerExtensions
    {
        /// <summary>
        /// Causes a tick event to fire once after a delay. Uses native timeout capabilities to invoke
        /// the timer rather than components within the current application.
        /// </summary>
        /// <param name="timer">The timer instance, which will have a single tick.</param>
        /// <param name="delay">The delay before the tick to occur.</param>
        public static void TickOnceAfter(this ITimer timer, TimeSpan delay)
        {
            if (timer == null)
                throw new ArgumentNullException(nameof(timer));

            // With an infinite period the timer fires once after the delay and not again unless it
            // is reset.
            timer.TickAtInterval(Timeout.InfiniteTimeSpan, delay);
        }
    }
}
