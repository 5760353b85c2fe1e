using System;
using EvsaLix.UI;
using EvsaLix.UI.UserInput;

namespace System
{
    /// <summary>
    /// Placed in namespace System so these extensions resolve wherever System is imported.
    /// </summary>
    public static class ReactiveUIExtensions
    {
        /// <summary>
        /// Shows an error lightbox whenever the observable emits an exception
        /// </summary>
        /// <param name="errorObservable">The observable to bind to</param>
        /// <param name="dialogHostProvider">A function that returns the dialog host to display the error message on</param>
        /// <param name="message">The message to display to the user</param>
        /// <param name="caption">The caption to place on the lightbox. Defaults to Oops.</param>
        public static IDisposable DisplayErrors(this IObservable<Exception> errorObservable, Func<IDialogHost> dialogHostProvider, string message, string caption = null)
        {
            // Arguments are checked when binding, so a bad call fails at once instead of on the
            // first emitted error.
            if (errorObservable == null)
            {
                throw new ArgumentNullException(nameof(errorObservable));
            }

            if (dialogHostProvider == null)
            {
                throw new ArgumentNullException(nameof(dialogHostProvider));
            }

            // A null, empty or whitespace message throws; the caption may be null.
            if (string.IsNullOrWhiteSpace(message))
            {
                throw new ArgumentException("The message for the error display was not specified", nameof(message));
            }

            // The provider is called per exception, so the host is resolved at error time, not at
            // binding time.
            return errorObservable.SubscribeAsync(error => dialogHostProvider().ShowErrorDialog(message, error, caption));
        }

        /// <summary>
        /// Shows an error lightbox whenever the observable emits an exception
        /// </summary>
        /// <param name="errorObservable">The observable to bind to</param>
        /// <param name="dialogHost">The dialog host to display the error message on</param>
        /// <param name="message">The message to display to the user</param>
        /// <param name="caption">The caption to place on the lightbox. Defaults to Oops.</param>
        public static IDisposable DisplayErrors(this IObservable<Exception> errorObservable, IDialogHost dialogHost, string message, string caption = null)
        {
            if (errorObservable == null)
            {
                throw new ArgumentNullException(nameof(errorObservable));
            }

            if (dialogHost == null)
            {
                throw new ArgumentNullException(nameof(dialogHost));
            }

            if (string.IsNullOrWhiteSpace(message))
            {
                throw new ArgumentException("The message for the error display was not specified", nameof(message));
            }

            // Here the host is fixed at binding; every later exception is shown on that same host.
            return errorObservable.SubscribeAsync(error => dialogHost.ShowErrorDialog(message, error, caption));
        }
    }
}
