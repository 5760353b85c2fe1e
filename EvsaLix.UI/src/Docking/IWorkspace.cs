/*
 * Contract for a dockable workspace that holds a view model: it can be opened, closed, floated and
 * docked, and reports each step through its streams, with Closing carrying CancelEventArgs so a
 * subscriber can set Cancel. It also holds flags for what may be done with it and its caption,
 * description and footer.
 */
using System.ComponentModel;
using System.Reactive;

using EvsaLix.Extensions;
using EvsaLix.UI.Templating;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Docking;

/// <summary>
/// Covariant in T, so a workspace of a derived view model can be used where one of its base type is
/// expected; Content here narrows the base Content.
/// </summary>
public interface IWorkspace<out T> : IWorkspace where T : class, IViewModel
{
	T Content { get; }
}

public interface IWorkspace : INotifyDisposed, IEnablable, IScopeTemplated, INotifyPropertyChanged, IVisibleAware
{
	#region Properties
	string Name { get; }

	IViewModel Content { get; }

	IObservable<CancelEventArgs> Closing { get; }

	IObservable<Unit> Closed { get; }

	void Close();

	void Open();

	void Float();

	void Dock();

	IObservable<Unit> Floating { get; }

	IObservable<Unit> Floated { get; }

	IObservable<Unit> Docked { get; }

	IObservable<Unit> Docking { get; }

	IObservable<Unit> Moving { get; }

	IObservable<Unit> Moved { get; }
	bool IsOpen { get; }
	bool IsFloating { get; }
	bool IsDocked { get; }
	bool AllowSizing { get; set; }

	bool AllowClosing { get; set; }

	bool AllowDocking { get; set; }

	bool AllowDragging { get; set; }

	bool AllowFloating { get; set; }

	bool AllowHiding { get; set; }

	object Caption { get; set; }

	string Description { get; set; }

	string Footer { get; set; }
	#endregion
}
