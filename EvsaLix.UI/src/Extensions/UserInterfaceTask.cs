using System.Windows.Threading;

namespace EvsaLix.Extensions;

/// <summary>
/// Work for the main user interface thread.
/// </summary>
public static class UserInterfaceTask
{
	/// <summary>
	/// An invoker over the application's dispatcher; before an application exists, over the
	/// calling thread's.
	/// </summary>
	public static DispatcherInvoker OnMain =>
		new(System.Windows.Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher);
}
