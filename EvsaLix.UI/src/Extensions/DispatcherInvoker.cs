using System.Windows.Threading;

namespace EvsaLix.Extensions;

/// <summary>
/// Runs work on one dispatcher's thread: at once when already on that thread, else through the
/// dispatcher. The async forms always queue on the dispatcher.
/// </summary>
public class DispatcherInvoker
{
	private readonly Dispatcher _dispatcher;

	/// <summary>
	/// Uses the dispatcher of the thread that creates the invoker.
	/// </summary>
	public DispatcherInvoker()
		: this(Dispatcher.CurrentDispatcher)
	{
	}

	public DispatcherInvoker(Dispatcher dispatcher)
	{
		_dispatcher = dispatcher ?? throw new ArgumentNullException(nameof(dispatcher));
	}

	public void Invoke(Action action)
	{
		if (_dispatcher.CheckAccess())
			action();
		else
			_dispatcher.Invoke(action);
	}

	public T Invoke<T>(Func<T> func)
	{
		return _dispatcher.CheckAccess() ? func() : _dispatcher.Invoke(func);
	}

	public Task InvokeAsync(Action action)
	{
		return _dispatcher.InvokeAsync(action).Task;
	}

	public Task InvokeAsync(Action action, DispatcherPriority priority, CancellationToken cancellationToken = default)
	{
		return _dispatcher.InvokeAsync(action, priority, cancellationToken).Task;
	}

	public Task<T> InvokeAsync<T>(Func<T> func)
	{
		return _dispatcher.InvokeAsync(func).Task;
	}
}
