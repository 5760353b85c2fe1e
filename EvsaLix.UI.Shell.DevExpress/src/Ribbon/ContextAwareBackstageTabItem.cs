/*
 * Keeps a two-way IsTabSelected flag in step with the owning backstage's SelectedTab, and hands
 * the tab's DataContext to its ControlPane. When the backstage changes, the SelectedTabChanged
 * subscription moves from the old backstage to the new one, and the flag is re-synced. Backstage
 * selection changes flow into IsTabSelected through SyncSelectionState. Writes to IsTabSelected
 * flow back out through OnIsTabSelectedChanged, which selects this tab or, when it is deselected
 * while current, selects another visible tab.
 */
using DevExpress.Xpf.Ribbon;
using System.Windows;

namespace EvsaLix.UI.Shell.Ribbon;

public class ContextAwareBackstageTabItem : BackstageTabItem
{
    public static readonly DependencyProperty IsTabSelectedProperty = DependencyProperty.Register(
            nameof(IsTabSelected),
            typeof(bool),
            typeof(ContextAwareBackstageTabItem),
            new FrameworkPropertyMetadata(default(bool), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsTabSelectedChanged));

    static ContextAwareBackstageTabItem()
    {
        // Overrides ControlPane's metadata so that replacing the pane immediately gives the new
        // pane this tab's DataContext; DataContextChanged covers the other direction.
        ControlPaneProperty.OverrideMetadata(typeof(ContextAwareBackstageTabItem), new FrameworkPropertyMetadata(null, (o, args) =>
        {
            ((ContextAwareBackstageTabItem)o).UpdateControlPaneDataContext();
        }));
    }

    public ContextAwareBackstageTabItem() : base()
    {
        this.DataContextChanged += this.MyBackstageTabItem_DataContextChanged;
    }

    protected override void OnBackstageChanged(BackstageViewControl oldValue)
    {
        base.OnBackstageChanged(oldValue);
        // Unsubscribing from the old backstage stops a detached tab from reacting to that
        // backstage's selection changes.
        if (oldValue != null)
        {
            oldValue.SelectedTabChanged -= this.WhenSelectedTabChanges;
        }

        if (this.Backstage != null)
        {
            this.Backstage.SelectedTabChanged += this.WhenSelectedTabChanges;
        }

        // Syncs at once; with no backstage attached the flag becomes false.
        this.SyncSelectionState();
    }

    public bool IsTabSelected
    {
        get => (bool)this.GetValue(IsTabSelectedProperty);
        set => this.SetValue(IsTabSelectedProperty, value);
    }

    private void MyBackstageTabItem_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        this.UpdateControlPaneDataContext();
    }

    private static void OnIsTabSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not ContextAwareBackstageTabItem tabItem)
        {
            return;
        }

        // A value arriving while no backstage is attached is not pushed to any backstage.
        if (tabItem.Backstage == null)
        {
            return;
        }

        bool isSelected = (bool)e.NewValue;
        if (isSelected)
        {
            // Setting SelectedTab raises SelectedTabChanged, which re-syncs IsTabSelected to true;
            // the value is unchanged, so this does not loop.
            tabItem.Backstage.SelectedTab = tabItem;
        }
        else
        {
            // Deselecting a tab that is not the current one does nothing.
            if (tabItem.Backstage.SelectedTab == tabItem)
            {
                foreach (var tab in tabItem.Backstage.Tabs)
                {
                    // Picks the first tab in Tabs order whose Visibility is Visible.
                    if (tab.Visibility is Visibility.Visible)
                    {
                        // Deferred via the dispatcher, so the selection moves after the current
                        // property change finishes; if no tab is visible, nothing is selected.
                        tabItem.Dispatcher.InvokeAsync(() => tabItem.Backstage.SelectedTab = tab);
                        break;
                    }
                }
            }
        }
    }

    private void SyncSelectionState()
    {
        // When this writes false, OnIsTabSelectedChanged sees that SelectedTab is not this tab and
        // leaves the selection alone.
        this.IsTabSelected = this.Backstage?.SelectedTab == this;
    }

    private void UpdateControlPaneDataContext()
    {
        if (this.ControlPane is FrameworkElement fe)
        {
            fe.DataContext = this.DataContext;
        }
    }

    private void WhenSelectedTabChanges(object sender, RibbonPropertyChangedEventArgs e)
    {
        this.SyncSelectionState();
    }
}
