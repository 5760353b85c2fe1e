/*
 * Base for backstage entries: it holds a caption, key tip, sort order, enabled and visible flags
 * and a UI template, each raising change notification through UpdateProperty. The name goes to the
 * identifiable base. EnableChange and VisibleChange expose the two flags as observables.
 */
using System;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.Templating;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels.Backstage;

public abstract class BackstageItemViewModel : IdentifiableViewModel, IBackstageItem
{
    private string _caption;
    private bool _isEnabled;
    private bool _isVisible;
    private string _keyTip;
    /// <summary>
    /// Drives the ascending sort in the backstage and grouped-tab collections, which reorder
    /// through AutoRefresh when this changes.
    /// </summary>
    private SortOrder _sortOrder;
    private IDataTemplateProvider _uiTemplate;

    protected BackstageItemViewModel(string name) : base(name)
    {
        // Without these two assignments, new items would start disabled and hidden.
        IsEnabled = true;
        IsVisible = true;
    }

    /// <inheritdoc cref="IBackstageItem.Caption"/>
    public string Caption
    {
        get => _caption;
        set => this.UpdateProperty(ref _caption, value);
    }

    /// <inheritdoc cref="IBackstageItem.KeyTip"/>
    public string KeyTip
    {
        get => _keyTip;
        set => this.UpdateProperty(ref _keyTip, value);
    }

    /// <inheritdoc cref="IBackstageItem.SortOrder"/>
    public SortOrder SortOrder
    {
        get => _sortOrder;
        set => this.UpdateProperty(ref _sortOrder, value);
    }

    /// <inheritdoc />
    public bool IsEnabled
    {
        get => _isEnabled;
        set => this.UpdateProperty(ref _isEnabled, value);
    }

    /// <inheritdoc />
    public IObservable<bool> EnableChange => this.WhenAnyValue(x => x.IsEnabled);

    /// <inheritdoc />
    public bool IsVisible
    {
        get => _isVisible;
        set => this.UpdateProperty(ref _isVisible, value);
    }

    /// <inheritdoc />
    public IObservable<bool> VisibleChange => this.WhenAnyValue(x => x.IsVisible);

    /// <inheritdoc cref="IBackstageItem.UITemplate"/>
    public IDataTemplateProvider UITemplate
    {
        get => _uiTemplate;
        set => this.UpdateProperty(ref _uiTemplate, value);
    }
}
