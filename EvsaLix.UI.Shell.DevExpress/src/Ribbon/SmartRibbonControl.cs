/*
 * Extends the ribbon with a bindable SelectedPageItem that selects the matching page, and supplies
 * a custom automation peer.
 */
using DevExpress.Xpf.Ribbon;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;

namespace EvsaLix.UI.Shell.Ribbon;

public class SmartRibbonControl : RibbonControl
{
    /// <summary>
    /// Two-way by default; each new value runs SelectPageForItem, so binding a view model selects
    /// its page.
    /// </summary>
    public static readonly DependencyProperty SelectedPageItemProperty =
        DependencyProperty.Register("SelectedPageItem", typeof(object), typeof(SmartRibbonControl),
            new FrameworkPropertyMetadata(default, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (o, args) => (o as SmartRibbonControl)?.SelectPageForItem(args.NewValue)));

    public object SelectedPageItem
    {
        get => this.GetValue(SelectedPageItemProperty);
        set => this.SetValue(SelectedPageItemProperty, value);
    }

    /// <summary>
    /// Exposes the control through SmartRibbonControlAutomationPeer so that visual children can
    /// appear in the automation tree.
    /// </summary>
    protected override AutomationPeer OnCreateAutomationPeer()
    {
        return new SmartRibbonControlAutomationPeer(this);
    }

    private void SelectPageForItem(object pageItem)
    {
        // Matches a page either by identity or by its DataContext, searching categories in order;
        // no match, or null Categories, sets SelectedPage to null.
        this.SelectedPage = this.Categories?.SelectMany(c => c.Pages).FirstOrDefault(p => p == pageItem || p.DataContext == pageItem);
    }
}
