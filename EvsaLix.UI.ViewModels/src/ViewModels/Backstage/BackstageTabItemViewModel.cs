/*
 * Backstage tab wrapping one content view model of type T, which is set once and made the tab's
 * child through TrySetParent. Selection is a notifying flag that SelectTab sets to true.
 */
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.ViewModels.Backstage;

namespace EvsaLix.UI.ViewModels.Backstage;

public class BackstageTabItemViewModel<T> : BackstageItemViewModel, Templating.IScopeTemplated, Views.IContentTabItem, IBackstageTabItem where T : class, IViewModel
{
    private bool _isSelected;

    public BackstageTabItemViewModel(string name, T content) : base(name)
    {
        Content = content;
        content.TrySetParent(this);
    }

    /// <inheritdoc cref="Views.IContentTabItem.Content"/>
    public T Content { get; }

    /// <inheritdoc cref="Views.ITabItem.IsSelected"/>
    public bool IsSelected
    {
        get => _isSelected;
        set => this.UpdateProperty(ref _isSelected, value);
    }

    /// <summary>
    /// Returns the same Content object, typed as IViewModel for the interface.
    /// </summary>
    IViewModel Views.IContentTabItem.Content => Content;

    /// <inheritdoc cref="IBackstageTabItem.SelectTab"/>
    public void SelectTab()
    {
        IsSelected = true;
    }
}
