/*
 * Shows one kind of request and closes it; contravariant in the request type, so a host of a base
 * request type also serves derived ones.
 */
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Requests;

public interface IUIRequestHost<in T> : IVisibleAware where T : IUIRequest
{
	string Name { get; }

	void Close();

	void Show(T request);
}
