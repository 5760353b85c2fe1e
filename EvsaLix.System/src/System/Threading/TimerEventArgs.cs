namespace System.Threading
{
    /// <summary>
    /// Event arguments for timer operations.
    /// </summary>
    public class TimerEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimerEventArgs" /> class.
        /// </summary>
        /// <param name="state">The state.</param>
        public TimerEventArgs(object state)
        {
            // BackgroundTimer creates new args for each tick. A DisableTimer set by one handler is
            // seen only by later handlers of that same tick.
            State = state;
        }

        /// <summary>
        /// Gets the state.
        /// </summary>
        public object State { get; }

        /// <summary>
        /// Determines whether to disable the timer after this event completes.
        /// </summary>
        public bool DisableTimer { get; set; }

        /// <summary>
        /// Gets an instance of the <see cref="TimerEventArgs"/> class with no state.
        /// </summary>
        public static readonly TimerEventArgs Empty = new TimerEventArgs(null);
    }
}
