/*
 * An async-disposable object that exposes the component activator it uses.
 */
using EvsaLix.Extensions;

namespace EvsaLix.UI;

public interface IActivatable : IAsyncDisposable
{
	public ComponentActivator Activator { get; }
}
