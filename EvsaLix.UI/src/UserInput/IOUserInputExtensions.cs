/*
 * Shows an IO failure to the user as the caller's message followed by the exception's message. It
 * appears either as a low-priority error alert or as an error message box with an OK button. Only
 * inputProvider is null-checked.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace EvsaLix.UI.UserInput
{
    public static class IOUserInputExtensions
    {
        public static IDisposable ShowFriendlyIOAlert(this IUserInputProvider inputProvider, string message, IOException exception)
        {
            if (inputProvider == null) throw new ArgumentNullException(nameof(inputProvider));

            // Example: "Save failed" and "Disk full" give "Save failed: Disk full". The message
            // box version puts a blank line between the two parts instead.
            string display = message + ": " + exception.Message;

            return inputProvider.MainDialogHost.AlertBar.ShowAlert(AlertMessage.Create(display, AlertSeverity.Error, null), UserInputPriority.Low);
        }

        public static async Task ShowFriendlyIOErrorMessage(this IUserInputProvider inputProvider, string message, IOException exception)
        {
            if (inputProvider == null) throw new ArgumentNullException(nameof(inputProvider));

            string display = message + ":\r\n\r\n" + exception.Message;

            await inputProvider.MainDialogHost.MessageBox.ShowAsync(display, string.Empty, MessageBoxChoices.OK, MessageBoxIcon.Error).ConfigureAwait(false);
        }

    }
}
