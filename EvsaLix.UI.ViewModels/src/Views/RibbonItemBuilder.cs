using System;
using System.Reactive.Linq;
using System.Threading.Tasks;

using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Templating;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.ViewModels.Ribbon;

using ReactiveUI;

using SortOrder = EvsaLix.Extensions.ValueTypes.SortOrder;

namespace EvsaLix.UI.Views;

/// <summary>
/// Defines the <see cref="RibbonItemBuilder{T}" />
/// </summary>
/// <typeparam name="T"></typeparam>
internal sealed class RibbonItemBuilder<T> : IAsyncDisposable, IRibbonItemBuilder<T> where T : class, IViewModel
{
    /// <summary>
    /// Defines the _ribbonItemViewModel
    /// </summary>
    private readonly RibbonItemViewModel<T> _ribbonItemViewModel;

    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonItemBuilder{T}"/> class.
    /// </summary>
    /// <param name="ribbonItemViewModel">The ribbonItemViewModel<see cref="RibbonItemViewModel{T}"/></param>
    /// <exception cref="ArgumentNullException"></exception>
    public RibbonItemBuilder(RibbonItemViewModel<T> ribbonItemViewModel)
    {
        // A null view model is rejected here, so the later members use it without checking.
        _ribbonItemViewModel = ribbonItemViewModel ?? throw new ArgumentNullException(nameof(ribbonItemViewModel));
    }

    /// <summary>
    /// The TriggerVisibility
    /// </summary>
    /// <param name="visibilityObservable">The visibilityObservable<see cref="IObservable{bool}"/></param>
    /// <returns>The <see cref="IRibbonItemBuilder{T}"/></returns>
    public IRibbonItemBuilder<T> TriggerVisibility(IObservable<bool> visibilityObservable)
    {
        if (visibilityObservable == null)
        {
            throw new ArgumentNullException(nameof(visibilityObservable));
        }

        // Unlike the enabled trigger, this subscription is not tied to the item's lifetime.
        _ribbonItemViewModel.AddVisibilityTrigger(visibilityObservable);

        return this;
    }

    /// <summary>
    /// The TriggerEnabled
    /// </summary>
    /// <param name="enabledObservable">The enabledObservable<see cref="IObservable{bool}"/></param>
    /// <returns>The <see cref="IRibbonItemBuilder{T}"/></returns>
    public IRibbonItemBuilder<T> TriggerEnabled(IObservable<bool> enabledObservable)
    {
        if (enabledObservable == null)
        {
            throw new ArgumentNullException(nameof(enabledObservable));
        }

        // The subscription is owned by the item and is disposed with it.
        _ribbonItemViewModel.AddEnabledTrigger(enabledObservable).DisposeWith(_ribbonItemViewModel);

        return this;
    }

    /// <summary>
    /// The WhenEnabled
    /// </summary>
    /// <param name="enabledAction">The enabledAction<see cref="Action"/></param>
    /// <returns>The <see cref="IRibbonItemBuilder{T}"/></returns>
    public IRibbonItemBuilder<T> WhenEnabled(Action enabledAction)
    {
        if (enabledAction == null)
        {
            throw new ArgumentNullException(nameof(enabledAction));
        }

        // The action runs at subscription time if the item is already enabled, and on each later
        // switch to enabled.
        _ribbonItemViewModel.WhenAnyValue(x => x.IsEnabled)
         .Where(v => v)
         .Subscribe(_ => enabledAction())
         .DisposeWith(_ribbonItemViewModel);

        return this;
    }

    /// <summary>
    /// The WhenDisabled
    /// </summary>
    /// <param name="disabledAction">The disabledAction<see cref="Action"/></param>
    /// <returns>The <see cref="IRibbonItemBuilder{T}"/></returns>
    public IRibbonItemBuilder<T> WhenDisabled(Action disabledAction)
    {
        if (disabledAction == null)
        {
            throw new ArgumentNullException(nameof(disabledAction));
        }

        // The action runs at once if the item is currently disabled, and on each later switch to
        // disabled.
        _ribbonItemViewModel.WhenAnyValue(x => x.IsEnabled)
         .Where(v => !v)
         .Subscribe(_ => disabledAction())
         .DisposeWith(_ribbonItemViewModel);

        return this;
    }

    /// <summary>
    /// The WhenHidden
    /// </summary>
    /// <param name="hiddenAction">The hiddenAction<see cref="Action"/></param>
    /// <returns>The <see cref="IRibbonItemBuilder{T}"/></returns>
    /// <exception cref="InvalidOperationException"></exception>
    public IRibbonItemBuilder<T> WhenHidden(Action hiddenAction)
    {
        if (hiddenAction == null)
        {
            throw new ArgumentNullException(nameof(hiddenAction));
        }

        // The hidden state is read from the content, not the item, so the content must implement
        // IVisibleAware or this throws.
        if (_ribbonItemViewModel.Content is not IVisibleAware visibleAwareContent)
        {
            throw new InvalidOperationException("The content does not support visibility. Implement IVisibleAware to allow.");
        }

        // The subscription is on the content but is owned by the item, so it ends when the item is
        // disposed.
        visibleAwareContent.WhenAnyValue(x => x.IsVisible)
         .Where(v => !v)
         .Subscribe(_ => hiddenAction())
         .DisposeWith(_ribbonItemViewModel);

        return this;
    }

    /// <summary>
    /// The WhenShown
    /// </summary>
    /// <param name="shownAction">The shownAction<see cref="Action"/></param>
    /// <returns>The <see cref="IRibbonItemBuilder{T}"/></returns>
    public IRibbonItemBuilder<T> WhenShown(Action shownAction)
    {
        if (shownAction == null)
        {
            throw new ArgumentNullException(nameof(shownAction));
        }

        // Unlike WhenHidden, this watches the item's own IsVisible, and it fires at once if the
        // item is already visible.
        _ribbonItemViewModel.WhenAnyValue(x => x.IsVisible)
         .Where(v => v)
         .Subscribe(_ => shownAction())
         .DisposeWith(_ribbonItemViewModel);

        return this;
    }

    /// <summary>
    /// The WithSortOrder
    /// </summary>
    /// <param name="sortOrder">The sortOrder<see cref="int"/></param>
    /// <returns>The <see cref="IRibbonItemBuilder{T}"/></returns>
    public IRibbonItemBuilder<T> WithSortOrder(int sortOrder)
    {
        // An unchecked cast: any int value is stored as a SortOrder.
        _ribbonItemViewModel.SortOrder = (SortOrder)sortOrder;

        return this;
    }

    /// <summary>
    /// The WithSortOrder
    /// </summary>
    /// <param name="sortOrder">The sortOrder<see cref="SortOrder"/></param>
    /// <returns>The <see cref="IRibbonItemBuilder{T}"/></returns>
    public IRibbonItemBuilder<T> WithSortOrder(SortOrder sortOrder)
    {
        _ribbonItemViewModel.SortOrder = sortOrder;

        return this;
    }

    /// <summary>
    /// The WithTemplate
    /// </summary>
    /// <param name="uiTemplate">The uiTemplate<see cref="IDataTemplateProvider"/></param>
    /// <returns>The <see cref="IRibbonItemBuilder{T}"/></returns>
    public IRibbonItemBuilder<T> WithTemplate(IDataTemplateProvider uiTemplate)
    {
        // A null template throws, and the existing template is kept.
        _ribbonItemViewModel.UITemplate = uiTemplate ?? throw new ArgumentNullException(nameof(uiTemplate));

        return this;
    }

    /// <summary>
    /// The ConfigureItem
    /// </summary>
    /// <param name="itemAction">The itemAction<see cref="Action{IRibbonItem{T}}"/></param>
    /// <returns>The <see cref="IRibbonItemBuilder{T}"/></returns>
    public IRibbonItemBuilder<T> ConfigureItem(Action<IRibbonItem<T>> itemAction)
    {
        if (itemAction == null)
        {
            throw new ArgumentNullException(nameof(itemAction));
        }

        itemAction(_ribbonItemViewModel);
        return this;
    }

    /// <summary>
    /// The ConfigureContent
    /// </summary>
    /// <param name="contentAction">The contentAction<see cref="Action{T}"/></param>
    /// <returns>The <see cref="IRibbonItemBuilder{T}"/></returns>
    public IRibbonItemBuilder<T> ConfigureContent(Action<T> contentAction)
    {
        if (contentAction == null)
        {
            throw new ArgumentNullException(nameof(contentAction));
        }

        // The callback receives the item's content view model directly.
        contentAction(_ribbonItemViewModel.Content);
        return this;
    }

    /// <summary>
    /// The DisposeAsync
    /// </summary>
    /// <returns>The <see cref="ValueTask"/></returns>
    public ValueTask DisposeAsync()
    {
        if (_ribbonItemViewModel != null)
        {
            // Disposing the builder disposes the item view model and the subscriptions registered
            // on it.
            return _ribbonItemViewModel.DisposeAsync();
        }

        return default;
    }
}
