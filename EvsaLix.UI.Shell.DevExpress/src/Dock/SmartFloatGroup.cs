/*
 * Maps IsCollapsed onto the visibility of the floating pane window that hosts this group's items.
 * Before it applies the state, it finds that window again through the items' layout or visual
 * parents and syncs the window's title and icon. The state is applied when the property changes,
 * when the dock layout manager changes, when a dock operation on one of its own items completes,
 * and when a child panel loads. Dock operation and drag notices are forwarded to items
 * implementing IDockOperationAware, and panel-load notices also go up to the parent listener.
 */
using System.Linq;
using System.Windows;
using EvsaLix.UI;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Docking.Platform;

namespace EvsaLix.UI.Shell.Dock
{
    public class SmartFloatGroup : FloatGroup, ISmartPanelListener, IDockOperationAware
    {
        /// <summary>
        /// Defaults to false (shown); each change goes through OnIsCollapsedChanged, which applies
        /// the new value to the window at once.
        /// </summary>
        public static readonly DependencyProperty IsCollapsedProperty = DependencyProperty.Register(nameof(IsCollapsed), typeof(bool), typeof(SmartFloatGroup), new PropertyMetadata(false, OnIsCollapsedChanged));

        public bool IsCollapsed
        {
            get => (bool)GetValue(IsCollapsedProperty);
            set => SetValue(IsCollapsedProperty, value);
        }

        /// <summary>
        /// Set only by FindFloatingWindows, and null while no item sits inside a
        /// FloatingPaneWindow.
        /// </summary>
        public FloatingPaneWindow FloatingPane { get; private set; }

        public Window ParentWindow { get; private set; }

        public void HandleDockOperationStarting(DockOperation dockOperation)
        {
            // Fans the notice out to every item from LayoutItemsHelper.GetItems that implements
            // IDockOperationAware; other items are skipped.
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

        public void PanelLoaded(SmartLayoutPanel panel)
        {
            // The floating window may first become reachable once a child panel loads, so the
            // collapsed state is reapplied before the notice goes to the parent.
            SetCollapsedState(IsCollapsed);

            (Parent as ISmartPanelListener)?.PanelLoaded(panel);
        }

        protected override Thickness CoerceActualMargin(Thickness value)
        {
            // Ignores the incoming value and always gives a one-pixel bottom margin.
            return new Thickness(0, 0, 0, 1);
        }

        protected override void OnDockLayoutManagerChanged(DockLayoutManager oldValue, DockLayoutManager newValue)
        {
            base.OnDockLayoutManagerChanged(oldValue, newValue);

            // Unsubscribing from the old manager stops this group from reacting to completions in
            // a manager it no longer belongs to.
            if (oldValue != null)
            {
                oldValue.DockOperationCompleted -= OnDockOperationCompleted;
            }

            if (newValue != null)
            {
                newValue.DockOperationCompleted += OnDockOperationCompleted;
            }

            SetCollapsedState(IsCollapsed);
        }

        private void OnDockOperationCompleted(object sender, DockOperationCompletedEventArgs e)
        {
            // Reapplies only when the completed item is one of this group's own items, since only
            // then can the hosting window have changed.
            if (LayoutItemsHelper.GetItems(this).Any(i => ReferenceEquals(i, e.Item)))
            {
                SetCollapsedState(IsCollapsed);
            }
        }

        private static void OnIsCollapsedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as SmartFloatGroup;
            control?.SetCollapsedState((bool)e.NewValue);
        }

        private void FindFloatingWindows()
        {
            // The first item whose parent chain reaches a FloatingPaneWindow decides the window;
            // if none does, both properties are cleared.
            var fpw = LayoutItemsHelper.GetItems(this).Select(i => LayoutHelper.FindLayoutOrVisualParentObject<FloatingPaneWindow>(i)).FirstOrDefault(w => w != null);
            if (fpw == null)
            {
                FloatingPane = null;
                ParentWindow = null;
            }
            else
            {
                // The title is copied only when a different window is found, so a later Caption
                // change does not reach a window already known.
                if (!ReferenceEquals(FloatingPane, fpw))
                {
                    FloatingPane = fpw;

                    FloatingPane.Title = Caption?.ToString() ?? string.Empty;
                }

                var parentWindow = LayoutHelper.FindLayoutOrVisualParentObject<Window>(fpw);
                // The icon is copied only when the owner window changes to a non-null one; a null
                // owner clears ParentWindow but leaves the icon as it was.
                if (!ReferenceEquals(ParentWindow, parentWindow))
                {
                    ParentWindow = parentWindow;

                    if (parentWindow != null)
                    {
                        fpw.Icon = parentWindow.Icon;
                    }
                }
            }
        }

        private void SetCollapsedState(bool collapsed)
        {
            FindFloatingWindows();

            // With no window yet there is nothing to hide or show; later triggers apply the state
            // again.
            if (FloatingPane == null)
            {
                return;
            }

            if (collapsed)
            {
                if (FloatingPane.Visibility != Visibility.Collapsed)
                {
                    FloatingPane.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                if (FloatingPane.WindowState == WindowState.Maximized &&
                    FloatingPane.Visibility != Visibility.Visible)
                {
                    // ShowActivated is turned on only for this one show of a hidden maximized
                    // window, so it comes up activated, then reset so later shows do not take
                    // focus.
                    FloatingPane.ShowActivated = true;
                    FloatingPane.Visibility = Visibility.Visible;
                    FloatingPane.ShowActivated = false;
                }
                else if (FloatingPane.Visibility != Visibility.Visible)
                {
                    FloatingPane.Visibility = Visibility.Visible;
                }
            }
        }
    }
}
