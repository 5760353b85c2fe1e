using System;
using System.Threading.Tasks;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Helpers that show indeterminate progress for as long as an operation runs and then remove
    /// it.
    /// </summary>
    public static class DialogHostExtensions
    {
        public static void ShowIndeterminateProgress(this IDialogHost dialogHost, string message, Action operation)
        {
            if (dialogHost == null)
            {
                throw new ArgumentNullException(nameof(dialogHost));
            }

            // The updater is disposed when the method exits, even if the operation throws, which
            // ends the progress display.
            using var progressUpdater = dialogHost.NewProgressUpdater();
            progressUpdater.Indeterminate = true;
            progressUpdater.ProgressMessage = message;
            progressUpdater.Show();
            // A null operation only shows the progress briefly.
            operation?.Invoke();
        }

        /// <summary>
        /// Overload that accepts callbacks that return <see cref="Task" /> values.
        /// Displays indeterminate progress to the UI.
        /// </summary>
        /// <param name="dialogHost"><seealso cref="EvsaLix.UI.UserInput.IDialogHost"/></param>
        /// <param name="message">The progress message the display</param>
        /// <param name="operation">A delegate to execute a asynchronous operation.</param>
        /// <exception cref="ArgumentNullException" />
        public static async Task ShowIndeterminateProgressAsync(this IDialogHost dialogHost, string message, Func<Task> operation)
        {
            if (dialogHost == null)
            {
                throw new ArgumentNullException(nameof(dialogHost));
            }

            var progress = dialogHost.NewProgressUpdater();
            try
            {
                progress.Indeterminate = true;
                progress.ProgressMessage = message;
                progress.Show();
                // Unlike the synchronous overload, a null operation throws NullReferenceException
                // here, after the progress is shown; the finally block still removes it.
                await operation().ConfigureAwait(false);
            }
            finally
            {
                progress?.Dispose();
            }
        }
    }
}
