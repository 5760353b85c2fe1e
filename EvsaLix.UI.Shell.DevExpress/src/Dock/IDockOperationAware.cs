/*
 * Callbacks for objects told when a dock operation starts or completes, or an item is dragged.
 */
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;

namespace EvsaLix.UI.Shell.Dock
{
    public interface IDockOperationAware
    {
        void HandleDockOperationStarting(DockOperation dockOperation);
        void HandleDockOperationCompleted(DockOperation dockOperation);

        void HandleDragging(DockItemDraggingEventArgs args);
    }
}
