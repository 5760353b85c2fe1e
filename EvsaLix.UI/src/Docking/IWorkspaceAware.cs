/*
 * Settable docked and floating flags, each with a stream of its changes.
 */
namespace EvsaLix.UI.Docking;

public interface IWorkspaceAware
{
	#region Properties
	bool IsDocked { get; set; }

	IObservable<bool> DockedChange { get; }

	bool IsFloating { get; set; }

	IObservable<bool> FloatingChange { get; }
	#endregion
}
