/*
 * Keeps a list of shutdown handlers and walks it in registration order, either to tell each
 * handler the application is shutting down or to ask each whether shutdown should be cancelled.
 * Handler exceptions are logged with the handler's type name and do not stop the walk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvsaLix.Diagnostics;

namespace EvsaLix.UI {
    public sealed class ShutdownBroadcaster : IShutdownBroadcaster {
        private readonly IAppLogger _appLogger;
        private readonly List<IShutdownHandler> _shutdownTasks;

        public ShutdownBroadcaster(IAppLogger appLogger) {
            _appLogger = appLogger;
            _ = appLogger ?? throw new ArgumentNullException(nameof(appLogger));
            _shutdownTasks = new List<IShutdownHandler>();
        }

        public void AddShutdownHandler(IShutdownHandler handler) {
            if(handler == null) {
                throw new ArgumentNullException(nameof(handler));
            }

            // Adding the same handler twice keeps one entry, so it is notified once.
            if(!_shutdownTasks.Contains(handler)) {
                _shutdownTasks.Add(handler);
            }
        }

        public async Task NotifyOfShutdown(ShutdownCause cause, ApplicationArguments arguments, Exception? exception = null) {
            var notification = new ShutdownNotification(cause, arguments, exception);
            // Handlers are awaited one after another, so a slow handler delays the rest.
            foreach(var task in _shutdownTasks) {
                try {
                    await task.HandleShutdown(notification).ConfigureAwait(false);
                } catch(Exception e) {
                    _appLogger.Error(e, "{ShutdownHandler} failed to shutdown gracefully", task.GetType().Name);
                }
            }
        }

        public async Task<ShutdownRequest> RequestShutdown(ShutdownCause cause, ApplicationArguments arguments,
            Exception? exception = null) {
            var request = new ShutdownRequest(cause, arguments, exception);
            foreach(var task in _shutdownTasks) {
                var cancel = false;
                try {
                    // A handler that throws leaves cancel false and so counts as not cancelling.
                    cancel = await task.ShouldCancelShutdown(request).ConfigureAwait(false);
                } catch(Exception e) {
                    _appLogger.Error(e, "{ShutdownHandler} failed while handling shutdown", task.GetType().Name);
                }

                // The first handler that cancels ends the loop; later handlers are not asked, and
                // the returned request carries the flag.
                if(cancel) {
                    request.CancellationRequested = true;
                    break;
                }
            }

            return request;
        }
    }
}
