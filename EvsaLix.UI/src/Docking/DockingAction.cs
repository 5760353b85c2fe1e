namespace EvsaLix.UI.Docking;

/// <summary>
/// Docking operations reported to a workspace bridge.
/// </summary>
public enum DockingAction
{
	Close,
	Dock,
	Float,
	Hide,
	Move,
	Restore,

	// Names the workspace view models give the same operations.
	Floating = Float,
	Docking = Dock,
	Moving = Move
}
