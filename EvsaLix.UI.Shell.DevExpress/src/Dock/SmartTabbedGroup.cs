/*
 * A TabbedGroup that passes docking notifications on to its child items that implement
 * IDockOperationAware, so operations on the group reach each contained panel. It forwards
 * panel-loaded notices further up to its own parent listener, and forces its margin to zero.
 */
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Docking.Platform;

namespace EvsaLix.UI.Shell.Dock
{
    public class SmartTabbedGroup : TabbedGroup, ISmartPanelListener, IDockOperationAware
    {
        /// <summary>
        /// Only items that implement IDockOperationAware, such as SmartLayoutPanel, receive the
        /// call. The other items are skipped.
        /// </summary>
        public void HandleDockOperationStarting(DockOperation dockOperation)
        {
            this.GetItems()
                .OfType<IDockOperationAware>()
                .ForEach(i => i.HandleDockOperationStarting(dockOperation));
        }

        public void HandleDockOperationCompleted(DockOperation dockOperation)
        {
            this.GetItems()
                .OfType<IDockOperationAware>()
                .ForEach(i => i.HandleDockOperationCompleted(dockOperation));
        }

        public void HandleDragging(DockItemDraggingEventArgs args)
        {
            this.GetItems()
                .OfType<IDockOperationAware>()
                .ForEach(i => i.HandleDragging(args));
        }

        /// <summary>
        /// Ignores the proposed margin, so the group always renders with zero margin on every side.
        /// </summary>
        protected override Thickness CoerceActualMargin(Thickness value)
        {
            return new Thickness(0);
        }

        /// <summary>
        /// Passes the notice up the parent chain. With no listening parent, the notice stops here.
        /// </summary>
        public void PanelLoaded(SmartLayoutPanel panel)
        {
            (Parent as ISmartPanelListener)?.PanelLoaded(panel);
        }
    }
}
