using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.Templating;
namespace EvsaLix.UI.Views;

/// <summary>
/// A UIBuilder with a Ribbon focus
/// </summary>
public interface IRibbonUIBuilder : IUIBuilder, IWorkspaceBuilder
{
    /// <summary>
    /// Builds a backstage button item.
    /// </summary>
    Task<IAsyncDisposable> BuildBackstageButtonItem(string name, Func<IBackstageButtonBuilder, Task> buildAction);

    /// <summary>
    /// Builds a backstage grouped tab item.
    /// </summary>
    Task<IAsyncDisposable> BuildBackstageGroupedTabItem(string name, Func<IBackstageGroupedTabItemBuilder, Task> buildAction);

    /// <summary>
    /// Builds a backstage tab item.
    /// </summary>
    Task<IAsyncDisposable> BuildBackstageTabItem<T>(string name, Func<IBackstageTabItemBuilder<T>, Task> buildAction) where T : class, IViewModel;

    /// <summary>
    /// Builds a backstage tab item.
    /// </summary>
    Task<IAsyncDisposable> BuildBackstageTabItem<T>(string name, T viewModel, Func<IBackstageTabItemBuilder<T>, Task> buildAction) where T : class, IViewModel;

    /// <summary>
    /// Builds a custom category.
    /// </summary>
    Task<IAsyncDisposable> BuildCustomCategory(string name, Func<IRibbonCategoryBuilder, Task> buildAction);

    /// <summary>
    /// Builds a Ribbon Page
    /// </summary>
    Task<IAsyncDisposable> BuildPage(string name, Func<IRibbonPageBuilder, Task> buildAction);

    /// <summary>
    /// Builds a Page Header Item
    /// </summary>
    Task<IAsyncDisposable> BuildPageHeaderItem<T>(string name, T viewModel, Func<IRibbonItemBuilder<T>, Task> buildAction) where T : class, IViewModel;

    /// <summary>
    /// Builds a quick access bar item
    /// </summary>
    Task<IAsyncDisposable> BuildQuickAccessItem<T>(string name, T viewModel, Func<IRibbonItemBuilder<T>, Task> buildAction) where T : class, IViewModel;

    /// <summary>
    /// Builds a ribbon status item
    /// </summary>
    Task<IAsyncDisposable> BuildStatusItem<T>(string name, RibbonStatusSide statusSide, T viewModel, Func<IRibbonItemBuilder<T>, Task> buildAction) where T : class, IViewModel;

    /// <summary>
    /// Triggers backstage visibility.
    /// </summary>
    void TriggerBackstageVisibility(IObservable<bool> visibilityObservable);
}
