using EvsaLix.Extensions.ValueTypes;

namespace EvsaLix.UI.Views;

/// <summary>
/// Interface for a TabBuilder -- used when an IUIBuilder is being used
/// to construct tabs.
/// </summary>
public interface ITabBuilder
{
    /// <summary>
    /// Builds a grouped tab item.
    /// </summary>
    Task<IAsyncDisposable> BuildGroupedTabItem(String name, Func<IGroupedTabItemBuilder, Task> tabItemBuilder);

    /// <summary>
    /// Builds a tab item.
    /// </summary>
    Task<IAsyncDisposable> BuildTabItem<T>(String name, Func<ITabItemBuilder<T>, Task> tabItemBuilder) where T : class, IViewModel;

    /// <summary>
    /// Builds a tab item
    /// </summary>
    Task<IAsyncDisposable> BuildTabItem<T>(String name, T viewModel, Func<ITabItemBuilder<T>, Task> tabItemBuilder) where T : class, IViewModel;

    /// <summary>
    /// Runs code as soon as the tab has been created.
    /// </summary>
    Task<ITabBuilder> IfCreated(Func<ITabBuilder, Task> createdAction);

    /// <summary>
    /// Triggers the enabled state from an observable
    /// </summary>
    ITabBuilder TriggerEnabled(IObservable<bool> enabledObservable);

    /// <summary>
    /// Triggers the visibility state from an observable
    /// </summary>
    ITabBuilder TriggerVisibility(IObservable<bool> visibilityObservable);

    /// <summary>
    /// Runs code when the tab item becomes disabled.
    /// </summary>
    ITabBuilder WhenDisabled(Action disabledAction);

    /// <summary>
    /// Runs code when the tab item becomes enabled.
    /// </summary>
    ITabBuilder WhenEnabled(Action enabledAction);

    /// <summary>
    /// Sets the Captiom of the Tab
    /// </summary>
    ITabBuilder WithCaption(String caption);

    /// <summary>
    /// Sets the SortOrder of the tab
    /// </summary>
    ITabBuilder WithSortOrder(Int32 sortOrder);

    /// <summary>
    /// Sets the SortOrder of the tab
    /// </summary>
    ITabBuilder WithSortOrder(SortOrder sortOrder);
}
