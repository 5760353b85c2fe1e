/*
 * Callbacks a docking host calls into: close requests and closes, the start and end of each
 * docking action, and drag positions; a close request comes as CancelEventArgs, which can be set
 * to cancel.
 */
using System.ComponentModel;
using System.Windows;

namespace EvsaLix.UI.Docking
{
	public interface IWorkspaceBridge
	{
		void HandleClosed();

		void HandleCloseRequest(CancelEventArgs args);

		void HandleDockingActionCompleted(DockingAction dockingAction);

		void HandleDockingActionStarting(DockingAction dockingAction);

		void HandleDragging(Point dragPoint);
	}
}
