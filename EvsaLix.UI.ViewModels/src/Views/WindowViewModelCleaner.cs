/*
 * Shutdown handler that never vetoes a shutdown and, once shutdown is handled, asynchronously
 * disposes the window view model it was given.
 */
using System.Threading.Tasks;
using EvsaLix.UI.ViewModels;

namespace EvsaLix.UI.Views
{
    public sealed class WindowViewModelCleaner : IShutdownHandler
    {
        private readonly WindowViewModel _windowViewModel;

        public WindowViewModelCleaner(WindowViewModel windowViewModel)
        {
            _windowViewModel = windowViewModel;
        }

        public async Task HandleShutdown(ShutdownNotification notification)
        {
            await this._windowViewModel.DisposeAsync().ConfigureAwait(false);
        }

        public Task<bool> ShouldCancelShutdown(ShutdownNotification request)
        {
            // Always returns false, so this handler never cancels a shutdown.
            return Task.FromResult(false);
        }
    }
}
