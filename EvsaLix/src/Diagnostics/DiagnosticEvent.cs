namespace EvsaLix.Diagnostics
{
    using System;

    /// <summary>
    /// An immutable event reporting a diagnostic message.
    /// </summary>
    public sealed class DiagnosticEvent
    {
        /// <summary>
        /// Private so instances come only from the three factories below, which means only Warning,
        /// Error and Fatal levels are produced.
        /// </summary>
        private DiagnosticEvent(string source, DiagnosticLevel level, DateTimeOffset timeStamp, string message, Exception exception)
        {
            // No argument is validated, so source, message and exception may all be null. The
            // timestamp comes from the caller, not the clock, so events may carry past times.
            this.Source = source;
            this.Level = level;
            this.TimeStamp = timeStamp;
            this.Message = message;
            this.Exception = exception;
        }

        /// <summary>
        /// Gets the source for this specific message.
        /// </summary>
        public string Source { get; }

        /// <summary>
        /// Gets the severity level for this specific message.
        /// </summary>
        public DiagnosticLevel Level { get; }

        /// <summary>
        /// Gets the time for the message.
        /// </summary>
        public DateTimeOffset TimeStamp { get; }

        /// <summary>
        /// Gets the message.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Gets the exception, if any, associated with the diagnostic event.
        /// </summary>
        public Exception Exception { get; }

        /// <summary>
        /// Creates a new <see cref="DiagnosticEvent"/> with the <see cref="DiagnosticLevel.Warning"/>.
        /// </summary>
        /// <param name="source">The source for this specific message.</param>
        /// <param name="timeStamp">The time for the message.</param>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception if any.</param>
        /// <returns>The new <see cref="DiagnosticEvent"/>.</returns>
        public static DiagnosticEvent CreateWarning(string source, DateTimeOffset timeStamp, string message, Exception exception = null)
        {
            // The exception defaults to null, so plain messages need no fourth argument.
            return new DiagnosticEvent(source, DiagnosticLevel.Warning, timeStamp, message, exception);
        }

        /// <summary>
        /// Creates a new <see cref="DiagnosticEvent"/> with the <see cref="DiagnosticLevel.Error"/>.
        /// </summary>
        /// <param name="source">The source for this specific message.</param>
        /// <param name="timeStamp">The time for the message.</param>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception if any.</param>
        /// <returns>The new <see cref="DiagnosticEvent"/>.</returns>
        public static DiagnosticEvent CreateError(string source, DateTimeOffset timeStamp, string message, Exception exception = null)
        {
            return new DiagnosticEvent(source, DiagnosticLevel.Error, timeStamp, message, exception);
        }

        /// <summary>
        /// Creates a new <see cref="DiagnosticEvent"/> with the <see cref="DiagnosticLevel.Fatal"/>.
        /// </summary>
        /// <param name="source">The source for this specific message.</param>
        /// <param name="timeStamp">The time for the message.</param>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception if any.</param>
        /// <returns>The new <see cref="DiagnosticEvent"/>.</returns>
        public static DiagnosticEvent CreateFatal(string source, DateTimeOffset timeStamp, string message, Exception exception = null)
        {
            return new DiagnosticEvent(source, DiagnosticLevel.Fatal, timeStamp, message, exception);
        }
    }
}
