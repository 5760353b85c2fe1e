/*
 * Shutdown handler that brings the shell window to the front whenever shutdown is requested, but
 * never vetoes it; the shutdown step itself does no work.
 */
using System.Threading.Tasks;

namespace EvsaLix.UI
{
    public class BringToFrontShutdownHandler : IShutdownHandler
    {
        private readonly Views.IShell _shell;

        public BringToFrontShutdownHandler(Views.IShell shell)
        {
            _shell = shell;
        }

        public Task HandleShutdown(ShutdownNotification notification)
        {
            return Task.CompletedTask;
        }

        public Task<bool> ShouldCancelShutdown(ShutdownNotification request)
        {
            _shell.BringToFront();
            return Task.FromResult(false);
        }
    }
}
