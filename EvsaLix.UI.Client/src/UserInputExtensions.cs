using System;
using System.Threading.Tasks;
using EvsaLix.Extensions;
using EvsaLix.UI.UserInput;

namespace EvsaLix.UI
{
    /// <summary>
    /// Error presentation shared by the client: a compact alert-bar entry, or a blocking lightbox
    /// with exception details, both raised at Critical priority.
    /// </summary>
    public static class UserInputExtensions
    {
        /// <summary>
        /// Shows a lightbox with error information, the provided message and a readded alert bar
        /// entry when the lightbox is dismissed
        /// </summary>
        /// <param name="message">The message for the error display</param>
        /// <param name="exception">The exception to display</param>
        public static IDisposable ShowErrorAlert(this IUserInputProvider userInputProvider, string message, Exception exception)
        {
            // Routes to the main dialog host; use the IDialogHost overload to show the alert on
            // another host.
            return ShowErrorAlert(userInputProvider.MainDialogHost, message, exception);
        }

        /// <summary>
        /// Shows a lightbox with error information, the provided message and a readded alert bar
        /// entry when the lightbox is dismissed
        /// </summary>
        /// <param name="dialogHost">The disalog that should handle this request</param>
        /// <param name="message">The message for the error display</param>
        /// <param name="exception">The exception to display</param>
        public static IDisposable ShowErrorAlert(this IDialogHost dialogHost, string message, Exception exception)
        {
            // The alert keeps message and exception in its callback, so the full dialog can be
            // opened from the entry.
            var alert = EvsaLix.UI.UserInput.AlertMessage.Create(
                message,
                AlertSeverity.Error,
                () => dialogHost.ShowErrorDialog(message, exception)
            );

            return dialogHost.AlertBar.ShowAlert(alert, UserInputPriority.Critical);
        }

        /// <summary>
        /// Shows a lightbox with error information and the provided message
        /// </summary>
        /// <param name="userInputProvider">The user interface that should handle this request</param>
        /// <param name="message">The message for the error display</param>
        /// <param name="exception">The exception to display</param>
        /// <param name="caption">The caption for the lightbox</param>
        public static Task ShowErrorDialog(this IUserInputProvider userInputProvider, string message, Exception exception, string caption = null)
        {
            return ShowErrorDialog(userInputProvider.MainDialogHost, message, exception, caption);
        }

        /// <summary>
        /// Shows a lightbox with error information and the provided message
        /// </summary>
        /// <param name="dialogHost">The user interface that should handle this request</param>
        /// <param name="message">The message for the error display</param>
        /// <param name="exception">The exception to display</param>
        /// <param name="caption">The caption for the lightbox</param>
        public static Task ShowErrorDialog(this IDialogHost dialogHost, string message, Exception exception, string caption = null)
        {
            return dialogHost.LightboxLauncher.LaunchActionLightbox(async lb =>
                {
                    // A null or empty caption falls back to Oops; a whitespace caption is kept as
                    // given.
                    lb.Caption = !string.IsNullOrEmpty(caption) ? caption : "Oops";

                    var vm = new ViewModels.ExceptionViewModel(message, exception);
                    lb.SetContent(vm, Templates.ClientUITemplates.ErrorDisplay);
                    // Ties disposal of the view model to the lightbox rather than to this
                    // callback.
                    await vm.TryDisposeWith(lb).ConfigureAwait(true);

                    // The single button is both default and cancel, so Enter and Escape both act
                    // on it.
                    lb.AddAction(SPResource.OK, isFocused: true, isDismissAction: true, icon: null);
                },
                null,
                UserInputPriority.Critical
            );
        }
    }
}
