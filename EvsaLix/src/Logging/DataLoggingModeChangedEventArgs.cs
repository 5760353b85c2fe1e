namespace EvsaLix.Logging
{
    /// <summary>
    /// Provides data for the logging mode event.
    /// </summary>
    public class DataLoggingModeChangedEventArgs : AsyncEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataLoggingModeChangedEventArgs"/> class.
        /// </summary>
        /// <param name="mode">The current mode of this instance/</param>
        public DataLoggingModeChangedEventArgs(DataLoggingMode mode)
        {
            // The mode is fixed at construction; ObserveModeChanged emits exactly this value once
            // per raised event.
            this.Mode = mode;
        }

        /// <summary>
        /// Gets the new requested mode for the logging.
        /// </summary>
        public DataLoggingMode Mode { get; }
    }
}
