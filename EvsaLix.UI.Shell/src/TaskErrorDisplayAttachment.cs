/*
 * While the shell is open, reports exceptions from tasks whose faults were never observed as error
 * alerts through the user input provider. The handler is added on attach and removed when the
 * shell closes.
 */
using System.Threading.Tasks;
using System.Windows;
using EvsaLix.UI.UserInput;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Shell
{
    public class TaskErrorDisplayAttachment : IWindowAttachment
    {
        private readonly IUserInputProvider _userInputProvider;

        public TaskErrorDisplayAttachment(IUserInputProvider userInputProvider)
        {
            _userInputProvider = userInputProvider;
        }

        public void AttachToWindow(IShell shell)
        {
            // UnobservedTaskException is a static event, so the handler keeps this attachment
            // alive until it is removed.
            TaskScheduler.UnobservedTaskException += WhenUnobservedExceptionOccurs;
            shell.Closed += (sender, args) =>
            {
                // Removing the handler on close stops alerts for a window that no longer exists.
                TaskScheduler.UnobservedTaskException -= WhenUnobservedExceptionOccurs;
            };
        }

        private void WhenUnobservedExceptionOccurs(object sender, UnobservedTaskExceptionEventArgs e)
        {
            var exception = e.Exception;
            if (exception != null)
            {
                // Flatten merges nested AggregateExceptions into one level. This event is raised
                // when a faulted task is finalized, so the alert call can run off the UI thread.
                _userInputProvider.ShowErrorAlert("An unhandled error occurred in a background task", exception.Flatten());
            }
            else
            {
                _userInputProvider.ShowErrorAlert("An unhandled error occurred in a background task", e.Exception);
            }
        }
    }
}
