namespace EvsaLix.UI
{
    using System;

    /// <summary>
    /// Defines the Shutdown Notification class.
    /// </summary>
    public class ShutdownNotification
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShutdownNotification"/> class.
        /// </summary>
        /// <param name="cause">The cause.</param>
        /// <param name="arguments">The application arguments.</param>
        /// <param name="error">The exception error.</param>
        public ShutdownNotification(ShutdownCause cause, ApplicationArguments arguments, Exception error = null)
        {
            // Cause and arguments are stored as given, without null checks.
            this.Cause = cause;
            // The arguments travel with the notice, so a handler can read flags such as Restarted
            // or RecoverFromCrash.
            this.Arguments = arguments;
            // Null when the shutdown has no associated exception.
            this.Error = error;
        }

        /// <summary>
        /// Gets the cause.
        /// </summary>
        public ShutdownCause Cause { get; }

        /// <summary>
        /// Gets the application arguments.
        /// </summary>
        public ApplicationArguments Arguments { get; }

        /// <summary>
        /// Gets the error.
        /// </summary>
        public Exception Error { get; }
    }

    /// <summary>
    /// Defines the Shutdown Request class.
    /// </summary>
    /// <seealso cref="ShutdownNotification" />
    public class ShutdownRequest : ShutdownNotification
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShutdownRequest"/> class.
        /// </summary>
        /// <param name="cause">The cause.</param>
        /// <param name="arguments">The application arguments.</param>
        /// <param name="error">The exception error.</param>
        public ShutdownRequest(ShutdownCause cause, ApplicationArguments arguments, Exception error = null)
            : base(cause, arguments, error)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether cancellation is requested.
        /// </summary>
        public bool CancellationRequested { get; set; }
    }
}
