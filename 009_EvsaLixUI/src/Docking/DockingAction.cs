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
	Move
}
