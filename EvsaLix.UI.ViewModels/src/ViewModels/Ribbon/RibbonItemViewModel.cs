/*
 * Wraps a content view model as a ribbon item with a sort order, an optional UI template, and
 * enabled and visible flags. Each flag is also exposed as an observable. The item's disposal
 * follows its content and removes the item from the ribbon it was created for.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Templating;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels.Ribbon;

public class RibbonItemViewModel<T> : IdentifiableViewModel, IRibbonItem<T> where T : class, IViewModel
{
    private T _content;
    private bool _isEnabled;
    private bool _isVisible;
    private SortOrder _sortOrder;
    private IDataTemplateProvider? _uiTemplate;

    public RibbonItemViewModel(RibbonViewModel ribbon, string name, T content) : base(name)
    {
        Content = content;
        IsEnabled = true;
        IsVisible = true;

        // Ties this item to Content, so disposing the content also disposes the item when the
        // content supports it.
        this.TryDisposeWith(Content);

        // On disposal the item removes itself from the ribbon, so the ribbon does not keep a
        // disposed item.
        Disposable.Create(() =>
        {
            ribbon.RemoveItem(this);
        })
        .DisposeWith(this);
    }

    public SortOrder SortOrder { get => _sortOrder; set => UpdateProperty(ref _sortOrder, value); }

    object IRibbonItem.Content => Content;

    public T Content
    {
        get => _content;
        private set => UpdateProperty(ref _content, value);
    }

    public IDataTemplateProvider? UITemplate { get => _uiTemplate; set => UpdateProperty(ref _uiTemplate, value); }
    public bool IsEnabled { get => _isEnabled; set => UpdateProperty(ref _isEnabled, value); }

    /// <summary>
    /// WhenAnyValue emits the current IsEnabled on subscribe and then each change.
    /// </summary>
    public IObservable<bool> EnableChange => this.WhenAnyValue(x => x.IsEnabled);

    public bool IsVisible { get => _isVisible; set => UpdateProperty(ref _isVisible, value); }

    public IObservable<bool> VisibleChange => this.WhenAnyValue(x => x.IsVisible);
}
