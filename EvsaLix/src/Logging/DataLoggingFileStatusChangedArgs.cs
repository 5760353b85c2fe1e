namespace EvsaLix.Logging
{
    using System.IO;

    /// <summary>
    /// Provides data for file-system issue events.
    /// </summary>
    public class DataLoggingFileStatusChangedArgs : AsyncEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataLoggingFileStatusChangedArgs"/> class.
        /// </summary>
        /// <param name="message">Contains information about the event.</param>
        /// <param name="exception">The exception information, if any</param>
        public DataLoggingFileStatusChangedArgs(string message, IOException exception)
        {
            // Both values are stored as given; the exception is null when only a message is
            // reported. ObserveFileSystemErrors forwards only the message, so subscribers to that
            // stream never see the exception.
            this.Messsage = message;
            this.e = exception;
        }

        /// <summary>
        /// Gets the event message.
        /// </summary>
        public string Messsage { get; }
        
        /// <summary>
        /// Gets the IO exception if present otherwise null.
        /// </summary>
        public IOException e { get; }
    }
}
