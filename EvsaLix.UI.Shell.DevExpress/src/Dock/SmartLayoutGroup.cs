/*
 * A zero-margin layout group that sends panel-load notices to its parent and forwards dock
 * operation and drag notices to its IDockOperationAware items. Item-collection changes are ignored
 * while it initializes, and one empty Add notice is replayed afterwards.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using EvsaLix.UI;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;

namespace EvsaLix.UI.Shell.Dock
{
    internal class SmartLayoutGroup : LayoutGroup, ISmartPanelListener, IDockOperationAware
    {
        protected override Thickness CoerceActualMargin(Thickness value)
        {
            return new Thickness(0, 0, 0, 0);
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();

            // Replays one empty Add change after base initialization to make up for the changes
            // skipped while initializing.
            OnItemsCollectionChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new BaseLayoutItem[0]));
        }

        protected override void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Changes during initialization are dropped here; OnInitialized makes up for them with
            // a single replay.
            if (IsInitializing)
            {
                return;
            }

            base.OnItemsCollectionChanged(sender, e);
        }

        public void PanelLoaded(SmartLayoutPanel panel)
        {
            (Parent as ISmartPanelListener)?.PanelLoaded(panel);
        }

        public void HandleDockOperationStarting(DockOperation dockOperation)
        {
            // Each item from LayoutItemsHelper.GetItems that implements IDockOperationAware
            // receives the notice; other items are skipped.
            LayoutItemsHelper.GetItems(this).OfType<IDockOperationAware>().ForEach(i => i.HandleDockOperationStarting(dockOperation));
        }

        public void HandleDockOperationCompleted(DockOperation dockOperation)
        {
            LayoutItemsHelper.GetItems(this).OfType<IDockOperationAware>().ForEach(i => i.HandleDockOperationCompleted(dockOperation));
        }

        public void HandleDragging(DockItemDraggingEventArgs args)
        {
            LayoutItemsHelper.GetItems(this).OfType<IDockOperationAware>().ForEach(i => i.HandleDragging(args));
        }
    }
}
