/*
 * Coordinates shutdown: handlers are registered, then a cause and arguments are either announced
 * to them or put to them as a request whose outcome is returned; an exception may be attached to
 * either.
 */
using JetBrains.Annotations;

namespace EvsaLix.UI;

public interface IShutdownBroadcaster
{
	Task NotifyOfShutdown([NotNull] ShutdownCause cause, [NotNull] ApplicationArguments arguments, Exception exception = null);

	Task<ShutdownRequest> RequestShutdown([NotNull] ShutdownCause cause, [NotNull] ApplicationArguments arguments, Exception exception = null);

	void AddShutdownHandler(IShutdownHandler handler);
}
