using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using System.ComponentModel;

namespace EvsaLix.UI.Views;

/// <summary>
/// Describes a TabItem in a Tab
/// </summary>
public interface ITabItem : IEnablable, IVisibleAware, INotifyPropertyChanged, INotifyDisposed
{
    /// <summary>
    /// Caption of the tab item
    /// </summary>
    String Caption { get; set; }

    /// <summary>
    /// Name of the tab item
    /// </summary>
    String Name { get; }

    /// <summary>
    /// Whether or not the tab item is selected
    /// </summary>
    Boolean IsSelected { get; set; }

    /// <summary>
    /// Sort order of the tab item
    /// </summary>
    SortOrder SortOrder { get; }

    /// <summary>
    /// Selects the tab
    /// </summary>
    void SelectTab();
}
