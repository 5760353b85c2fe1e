using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Templating;
using System.Reactive.Disposables;
namespace EvsaLix.UI.Views;

/// <summary>
/// Describes TabItem Builder
/// </summary>
public interface ITabItemBuilder<T> where T : class, IViewModel
{
    /// <summary>
    /// Configures the tab item
    /// </summary>
    ITabItemBuilder<T> ConfigureTab(Action<ITabItem> tabAction);

    /// <summary>
    /// Lets the builder know when to dispose
    /// </summary>
    ITabItemBuilder<T> DisposeWith(CompositeDisposable compositeDisposable);

    /// <summary>
    /// Lets the builder know when to dispose
    /// </summary>
    ITabItemBuilder<T> DisposeWith(DisposableBase disposableBase);

    /// <summary>
    /// Lets the builder know when to dispose
    /// </summary>
    ITabItemBuilder<T> DisposeWith(IViewModel viewModel);

    /// <summary>
    /// Runs the action if built
    /// </summary>
    ITabItemBuilder<T> IfCreated(Action<ITabItemBuilder<T>> createdAction);

    /// <summary>
    /// Triggers the enabled state of the tab item
    /// </summary>
    ITabItemBuilder<T> TriggerEnabled(IObservable<Boolean> enabledObservable);

    /// <summary>
    /// Triggers the visible state of the tab item
    /// </summary>
    ITabItemBuilder<T> TriggerVisibility(IObservable<Boolean> visiblityObservable);

    /// <summary>
    /// Runs code when disabled
    /// </summary>
    ITabItemBuilder<T> WhenDisabled(Action disabledAction);

    /// <summary>
    /// Runs code when enabled
    /// </summary>
    ITabItemBuilder<T> WhenEnabled(Action enabledAction);

    /// <summary>
    /// Sets the caption of the tab item
    /// </summary>
    ITabItemBuilder<T> WithCaption(String caption);

    /// <summary>
    /// Sets the SortOrder of the tab item
    /// </summary>
    ITabItemBuilder<T> WithSortOrder(Int32 sortOrder);

    /// <summary>
    /// Sets the SortOrder of the tab item
    /// </summary>
    ITabItemBuilder<T> WithSortOrder(SortOrder sortOrder);

    /// <summary>
    /// Sets the WithTemplate for the tab item
    /// </summary>
    ITabItemBuilder<T> WithTemplate(IDataTemplateProvider uiTemplate);
}
