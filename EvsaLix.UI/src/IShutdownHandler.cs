/*
 * Handles a shutdown notice and answers whether a shutdown request should be cancelled.
 */
using System.Reactive;

namespace EvsaLix.UI;

public interface IShutdownHandler
{
	Task HandleShutdown(ShutdownNotification notification);

	Task<bool> ShouldCancelShutdown(ShutdownNotification request);
}
