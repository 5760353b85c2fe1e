using System;
using System.Threading.Tasks;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Defines an alert message.
    /// </summary>
    public sealed class AlertMessage
    {
        private AlertMessage(string message, AlertSeverity severity, Func<Task>? detailsAction)
        {
            // Empty or whitespace messages are rejected too, though the exception type reported is
            // ArgumentNullException.
            if (string.IsNullOrWhiteSpace(message))
                throw new ArgumentNullException(nameof(message));

            Message = message;
            Severity = severity;
            DetailsAction = detailsAction;
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; }

        /// <summary>
        /// Gets the alert severity.
        /// </summary>
        /// <value>The severity.</value>
        public AlertSeverity Severity { get; }

        /// <summary>
        /// Gets the alert details (if defined, null if not defined).
        /// </summary>
        /// <value>The alert details.</value>
        public Func<Task>? DetailsAction { get; }

        /// <summary>
        /// Creates the specified alert message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="severity">The severity.</param>
        /// <param name="detailsAction">An action to call to provider details for the alert.</param>
        /// <returns>AlertMessage.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="message"/> is <c>null</c>.</exception>
        public static AlertMessage Create(string message, AlertSeverity severity = AlertSeverity.Information, Func<Task>? detailsAction = null)
        {
            // The constructor is private so every alert goes through this factory and its message
            // validation.
            return new AlertMessage(message, severity, detailsAction);
        }
    }
}
