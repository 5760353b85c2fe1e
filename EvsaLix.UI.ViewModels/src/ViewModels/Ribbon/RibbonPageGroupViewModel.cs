/*
 * Wraps a content view model as a group on a ribbon page, with caption, key tip, caption command,
 * sort order and an optional UI template. Visibility has two parts: IsVisible and PreferVisible.
 * ActualIsVisible is shown only when both are true. AllowPreferredVisibility says whether
 * PreferVisible may be edited. The parent page is assigned through the parentable interface while
 * the class property stays internal. Disposal follows the content when the content is a composite
 * disposable.
 */
using System;
using System.Reactive.Linq;
using System.Windows.Input;
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Templating;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels.Ribbon;

public class RibbonPageGroupViewModel<T> : IdentifiableViewModel, IRibbonPageGroup<T>, IRibbonPageGroupViewModelParentable
    where T : class, IViewModel
{
    private bool _allowCollapse;
    private bool _allowPreferredVisibilityChange;
    private string _caption;
    private ICommand _captionCommand;
    private T _content;
    private bool _isEnabled;
    private bool _isVisible;
    private string _keyTip;
    private IRibbonPage _parentPage;
    private bool _preferVisible;
    private SortOrder _sortOrder;
    private IDataTemplateProvider? _uiTemplate;

    public RibbonPageGroupViewModel(T content, string name) : base(name)
    {
        // All flags start true except AllowCollapse, which keeps its default of false.
        PreferVisible = true;
        IsVisible = true;
        IsEnabled = true;
        AllowPreferredVisibility = true;

        // A null content throws before the group registers itself with it.
        Content = content ?? throw new ArgumentNullException(nameof(content));

        // Registers this group with the content, so disposing the content also disposes the group.
        if (Content is ICompositeAsyncDisposable viewModel)
        {
            viewModel.AddDisposable((IDisposable)this);
        }

        // ActualIsVisible is computed from these flags, so the pairs route their changes to its
        // notification.
        AddPropertyUpdateNotificationPair(nameof(PreferVisible), nameof(IsVisible));
        AddPropertyUpdateNotificationPair(nameof(IsVisible), nameof(ActualIsVisible));
    }

    /// <summary>
    /// The parent page sets this through the interface, while ParentPage itself stays internal to
    /// the assembly.
    /// </summary>
    IRibbonPage IRibbonPageGroupViewModelParentable.ParentPage { get => ParentPage; set => ParentPage = value; }

    internal IRibbonPage ParentPage { get => _parentPage; set => UpdateProperty(ref _parentPage, value); }

    public bool AllowCollapse { get => _allowCollapse; set => this.RaiseAndSetIfChanged(ref _allowCollapse, value); }

    public string Caption { get => _caption; set => UpdateProperty(ref _caption, value); }

    public ICommand CaptionCommand { get => _captionCommand; set => this.RaiseAndSetIfChanged(ref _captionCommand, value); }

    IViewModel IRibbonPageGroup.Content => Content;

    public SortOrder SortOrder { get => _sortOrder; set => UpdateProperty(ref _sortOrder, value); }

    public bool PreferVisible { get => _preferVisible; set => UpdateProperty(ref _preferVisible, value); }
    public T Content { get => _content; private set => UpdateProperty(ref _content, value); }

    public bool IsEnabled { get => _isEnabled; set => UpdateProperty(ref _isEnabled, value); }

    public bool IsVisible { get => _isVisible; set => UpdateProperty(ref _isVisible, value); }
    /// <summary>
    /// For example, IsVisible true with PreferVisible false gives false, which keeps the group
    /// hidden.
    /// </summary>
    public bool ActualIsVisible => IsVisible && PreferVisible;
    public IObservable<bool> EnableChange => this.WhenAnyValue(x => x.IsEnabled);

    public IObservable<bool> VisibleChange => this.WhenAnyValue(x => x.IsVisible);

    public bool AllowPreferredVisibility { get => _allowPreferredVisibilityChange; set => UpdateProperty(ref _allowPreferredVisibilityChange, value); }

    /// <summary>
    /// This observable returns every time the ability to edit <see cref="PreferVisible"/> changes.
    /// </summary>
    public IObservable<bool> AllowPreferredVisibilityChange => this.WhenAnyValue(x => x.AllowPreferredVisibility);

    public string KeyTip { get => _keyTip; set => UpdateProperty(ref _keyTip, value); }

    public IDataTemplateProvider? UITemplate { get => _uiTemplate; set => UpdateProperty(ref _uiTemplate, value); }
}
