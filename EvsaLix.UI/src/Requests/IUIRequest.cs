/*
 * A prioritized request that is sent to a hub, whose parameter defaults to null, and can be
 * cancelled or handled, raising an event for each; Wait takes a timeout and returns a bool.
 */
using EvsaLix.UI.UserInput;

namespace EvsaLix.UI.Requests;

public interface IUIRequest
{
	bool IsCancelled { get; }

	bool IsHandled { get; }

	UserInputPriority Priority { get; }

	event EventHandler Cancelled;

	event EventHandler Handled;

	void Cancel();

	void Handle();

	void Send(UIRequestHub hub = null);

	bool Wait(int timeout);
}
