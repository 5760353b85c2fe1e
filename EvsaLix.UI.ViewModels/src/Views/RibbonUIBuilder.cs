/*
 * Builds the ribbon UI: pages, custom categories, status, header and quick-access items, backstage
 * tabs and buttons, and workspaces. Workspaces go through a WorkspaceUIBuilder made with this
 * builder and the dock view model. Most Build methods share one order: validate, make a view
 * model, wrap it in a builder, await the caller's callback, give the builder a configure step that
 * registers the result with the ribbon or backstage view model, and return the builder as
 * IAsyncDisposable. For pages, categories and backstage tabs, the new instance first goes through
 * a GetOrAdd call. The returned instance is compared by reference with the new one, and that
 * result becomes the builder's created flag. The class also acts as an IUIBuilderVisitor for
 * loaders and forwards general IUIBuilder members to the wrapped builder.
 */
using System;
using System.Threading.Tasks;

using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Configuration;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.UserInput;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.ViewModels.Backstage;
using EvsaLix.UI.ViewModels.Docking;
using EvsaLix.UI.ViewModels.Ribbon;

namespace EvsaLix.UI.Views;

public class RibbonUIBuilder : IRibbonUIBuilder, IUIBuilderVisitor
{
    private readonly IUIBuilder _uiBuilder;
    /// <summary>
    /// Receives every BuildWorkspace call; it holds this builder and the dock view model passed in
    /// the constructor.
    /// </summary>
    private readonly WorkspaceUIBuilder _workspaceUiBuilder;

    public RibbonUIBuilder(IUIBuilder uiBuilder,
                           RibbonViewModel ribbonViewModel,
                           BackstageViewModel backstageViewModel,
                           DockViewModel dockViewModel)
    {
        _uiBuilder = uiBuilder ?? throw new ArgumentNullException(nameof(uiBuilder));

        this.RibbonViewModel = ribbonViewModel ?? throw new ArgumentNullException(nameof(ribbonViewModel));
        this.BackstageViewModel = backstageViewModel ?? throw new ArgumentNullException(nameof(backstageViewModel));
        this.DockViewModel = dockViewModel ?? throw new ArgumentNullException(nameof(dockViewModel));
        // Created last, after the null checks, so the workspace builder never receives a null dock
        // view model; it receives this instance too.
        _workspaceUiBuilder = new WorkspaceUIBuilder(this, dockViewModel);
    }

    protected BackstageViewModel BackstageViewModel { get; }

    protected DockViewModel DockViewModel { get; }

    protected RibbonViewModel RibbonViewModel { get; }

    public async Task<IAsyncDisposable> BuildCustomCategory(string name, Func<IRibbonCategoryBuilder, Task> buildAction)
    {
        if (buildAction is null)
        {
            throw new ArgumentNullException(nameof(buildAction));
        }

        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        // The category is looked up or added before the callback runs. Unlike pages and groups, no
        // extra configure step is registered afterwards.
        var builder = GetCustomCategoryBuilder(name);

        await buildAction.Invoke(builder).ConfigureAwait(false);

        return builder;
    }

    public async Task<IAsyncDisposable> BuildPage(string name, Func<IRibbonPageBuilder, Task> buildAction)
    {
        if (buildAction is null)
        {
            throw new ArgumentNullException(nameof(buildAction));
        }

        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        // The page is registered with the ribbon view model inside GetPageBuilder, before the
        // caller sees the builder. The callback therefore configures a page that is already in the
        // ribbon.
        RibbonPageBuilder builder = GetPageBuilder(name);

        await buildAction.Invoke(builder).ConfigureAwait(false);

        return builder;
    }

    public Task<IAsyncDisposable> BuildWorkspace<T>(string name, T viewModel, Func<IWorkspaceBuilder<T>, Task> buildAction) where T : class, IViewModel
    {
        // Both BuildWorkspace overloads forward unchanged; the workspace builder does the
        // validation and view model creation.
        return _workspaceUiBuilder.BuildWorkspace(name, viewModel, buildAction);
    }

    public Task<IAsyncDisposable> BuildWorkspace<T>(string name, Func<IWorkspaceBuilder<T>, Task> buildAction) where T : class, IViewModel
    {
        return _workspaceUiBuilder.BuildWorkspace(name, buildAction);
    }

    public void TriggerBackstageVisibility(IObservable<bool> visibilityObservable)
    {
        if (visibilityObservable is null)
        {
            throw new ArgumentNullException(nameof(visibilityObservable));
        }

        // Each emitted bool is written to IsOpen, so with several triggers the most recent
        // emission from any of them wins. DisposeWith ties each subscription to the backstage view
        // model.
        visibilityObservable.Subscribe(visible => this.BackstageViewModel.IsOpen = visible).DisposeWith(this.BackstageViewModel);
    }

    public async Task<IAsyncDisposable> BuildStatusItem<T>(string name,
                                                           RibbonStatusSide statusSide,
                                                           T viewModel,
                                                           Func<IRibbonItemBuilder<T>, Task> buildAction) where T : class, IViewModel
    {
        if (viewModel is null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        if (buildAction is null)
        {
            throw new ArgumentNullException(nameof(buildAction));
        }

        // The status side fixes where the item sits in the status bar. It is set when the item is
        // made, so the callback cannot change it through this path.
        var builder = GetStatusItemBuilder(name, statusSide, viewModel);

        await buildAction.Invoke(builder).ConfigureAwait(false);

        builder.ConfigureItem(i =>
        {
            // Links the item's disposal to the view model through TryDisposeWith before the item
            // joins the ribbon's status items.
            i.TryDisposeWith(viewModel);
            // The cast expects the item to be the RibbonStatusItemViewModel<T> created in
            // GetStatusItemBuilder.
            this.RibbonViewModel.AddStatusItem((IRibbonStatusItem<T>)i);
        });

        return builder;
    }

    public async Task<IAsyncDisposable> BuildPageHeaderItem<T>(string name,
                                                               T viewModel,
                                                               Func<IRibbonItemBuilder<T>, Task> buildAction) where T : class, IViewModel
    {
        if (viewModel is null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        if (buildAction is null)
        {
            throw new ArgumentNullException(nameof(buildAction));
        }

        // Header and quick-access items are built identically. They differ only in the
        // RibbonViewModel method their configure step calls.
        var builder = GetPageHeaderItemBuilder(name, viewModel);

        await buildAction.Invoke(builder).ConfigureAwait(false);

        builder.ConfigureItem(i =>
        {
            i.TryDisposeWith(viewModel);
            this.RibbonViewModel.AddHeaderItem(i);
        });

        return builder;
    }

    public async Task<IAsyncDisposable> BuildQuickAccessItem<T>(string name,
                                                                T viewModel,
                                                                Func<IRibbonItemBuilder<T>, Task> buildAction) where T : class, IViewModel
    {
        if (viewModel is null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        if (buildAction is null)
        {
            throw new ArgumentNullException(nameof(buildAction));
        }

        var builder = GetQuickAccessItemBuilder(name, viewModel);

        await buildAction.Invoke(builder).ConfigureAwait(false);

        builder.ConfigureItem(i =>
        {
            i.TryDisposeWith(viewModel);
            this.RibbonViewModel.AddQuickAccessItem(i);
        });

        return builder;
    }

    public async Task<IAsyncDisposable> BuildBackstageGroupedTabItem(string name, Func<IBackstageGroupedTabItemBuilder, Task> buildAction)
    {
        if (buildAction is null)
        {
            throw new ArgumentNullException(nameof(buildAction));
        }

        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        BackstageGroupedTabItemBuilder itemBuilder = GetBackstageGroupedTabItemBuilder(name);

        await buildAction.Invoke(itemBuilder).ConfigureAwait(false);

        itemBuilder.ConfigureTab(tab =>
        {
            // The grouped tab was already passed to GetOrAddItem when its builder was made; this
            // call passes the same instance again and discards the result.
            _ = this.BackstageViewModel.GetOrAddItem(tab);
        });

        return itemBuilder;
    }

    public Task<IAsyncDisposable> BuildBackstageTabItem<T>(string name, Func<IBackstageTabItemBuilder<T>, Task> buildAction) where T : class, IViewModel
    {
        // Asks the wrapped UI builder for a fresh T, then continues through the overload below
        // with it.
        return this.BuildBackstageTabItem(name, _uiBuilder.BuildViewModel<T>(), buildAction);
    }

    public async Task<IAsyncDisposable> BuildBackstageTabItem<T>(string name, T viewModel, Func<IBackstageTabItemBuilder<T>, Task> buildAction) where T : class, IViewModel
    {
        if (buildAction is null)
        {
            throw new ArgumentNullException(nameof(buildAction));
        }

        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        BackstageTabItemBuilder<T> itemBuilder = GetBackstageTabItemBuilder(name, viewModel);

        await buildAction.Invoke(itemBuilder).ConfigureAwait(false);

        itemBuilder.ConfigureTab(tab =>
        {
            // The discarded return value matters less here: the builder already holds whichever
            // instance GetOrAddItem returned first.
            _ = this.BackstageViewModel.GetOrAddItem(tab);
        });

        return itemBuilder;
    }

    public async Task<IAsyncDisposable> BuildBackstageButtonItem(string name, Func<IBackstageButtonBuilder, Task> buildAction)
    {
        if (buildAction is null)
        {
            throw new ArgumentNullException(nameof(buildAction));
        }

        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        BackstageButtonBuilder builder = GetBackstageButtonItemBuilder(name);

        await buildAction.Invoke(builder).ConfigureAwait(false);

        // Unlike tabs, a button is not passed to GetOrAddItem when its builder is made; this
        // configure step is its only registration.
        builder.ConfigureButton(button =>
        {
            _ = this.BackstageViewModel.GetOrAddItem(button);
        });

        return builder;
    }

    private BackstageButtonBuilder GetBackstageButtonItemBuilder(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        var item = new BackstageButtonItemViewModel(name);

        return new BackstageButtonBuilder(this.BackstageViewModel, item);
    }

    private BackstageGroupedTabItemBuilder GetBackstageGroupedTabItemBuilder(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        var item = new BackstageGroupedTabItemViewModel(name);

        // If GetOrAddItem returns a different instance, the builder edits that one and gets
        // created = false. The fresh item is then simply dropped.
        BackstageGroupedTabItemViewModel newItem = this.BackstageViewModel.GetOrAddItem(item);

        // This grouped-tab builder is the only backstage builder that also receives this
        // RibbonUIBuilder.
        return new BackstageGroupedTabItemBuilder(this, this.BackstageViewModel, newItem, newItem == item);
    }

    private BackstageTabItemBuilder<T> GetBackstageTabItemBuilder<T>(string name,
                                                                     T viewModel) where T : class, IViewModel
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        var item = new BackstageTabItemViewModel<T>(name, viewModel);

        BackstageTabItemViewModel<T> newItem = this.BackstageViewModel.GetOrAddItem(item);

        return new BackstageTabItemBuilder<T>(this.BackstageViewModel, newItem, newItem == item);
    }

    private RibbonCategoryBuilder GetCustomCategoryBuilder(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        var category = new RibbonCategoryViewModel(this.RibbonViewModel, name);

        RibbonCategoryViewModel newCategory = this.RibbonViewModel.GetOrAddCategory(category);

        // Same reference check as for pages: for example, building a category a second time yields
        // a builder with created = false over the first category.
        return new RibbonCategoryBuilder(this, newCategory, newCategory == category);
    }

    private RibbonPageBuilder GetPageBuilder(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        var page = new RibbonPageViewModel(this.RibbonViewModel, name);

        RibbonPageViewModel newPage = this.RibbonViewModel.GetOrAddPage(page);

        // The RibbonPageBuilder keeps this flag as IsCreator. It decides whether IfCreated runs
        // and whether disposal removes the page.
        return new RibbonPageBuilder(this, newPage, newPage == page);
    }

    private RibbonItemBuilder<T> GetPageHeaderItemBuilder<T>(string name, T viewModel) where T : class, IViewModel
    {
        if (viewModel is null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        // No name check here or in BuildPageHeaderItem, so these items accept a null or blank
        // name.
        var item = new RibbonItemViewModel<T>(this.RibbonViewModel, name, viewModel);

        return new RibbonItemBuilder<T>(item);
    }

    private RibbonItemBuilder<T> GetQuickAccessItemBuilder<T>(string name, T viewModel) where T : class, IViewModel
    {
        if (viewModel is null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        var item = new RibbonItemViewModel<T>(this.RibbonViewModel, name, viewModel);

        return new RibbonItemBuilder<T>(item);
    }

    private RibbonItemBuilder<T> GetStatusItemBuilder<T>(string name, RibbonStatusSide statusSide, T viewModel) where T : class, IViewModel
    {
        if (viewModel is null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        // The view model is given the ribbon view model, the name, the side and the user's view
        // model.
        var item = new RibbonStatusItemViewModel<T>(this.RibbonViewModel, name, statusSide, viewModel);

        return new RibbonItemBuilder<T>(item);
    }

    public Task Load(IUILoaderElement loaderElement)
    {
        // Plain loader elements need no ribbon work, so both Load and PreLoad return a completed
        // task for them.
        return Task.CompletedTask;
    }

    public Task Load(IUILoader uiLoader)
    {
        // Hands this builder to the loader, so the loader's own Load decides what gets built.
        return uiLoader.Load(this);
    }

    public Task Load(IRibbonUILoader ribbonUILoader)
    {
        return ribbonUILoader.Load(this);
    }

    public Task PreLoad(IUILoaderElement loaderElement)
    {
        return Task.CompletedTask;
    }

    public Task PreLoad(IUILoader uiLoader)
    {
        return uiLoader.PreLoad(this);
    }

    public Task PreLoad(IRibbonUILoader ribbonUILoader)
    {
        return ribbonUILoader.PreLoad(this);
    }


    // IUIBuilder methods
    public IPersisterSelector PersisterSelector => _uiBuilder.PersisterSelector;

    /// <summary>
    /// The IUIBuilder members from here down forward unchanged to the wrapped builder. Loaders
    /// holding this ribbon builder therefore use the same input providers, accelerators,
    /// attachments and view model factory.
    /// </summary>
    public IUserInputProvider CreateInputProvider(string context = null)
    {
        return _uiBuilder.CreateInputProvider(context);
    }

    public void AddAccelerator(Accelerator accelerator)
    {
        _uiBuilder.AddAccelerator(accelerator);
    }

    public IWindowAttachment AddAttachment(Type type)
    {
        return _uiBuilder.AddAttachment(type);
    }

    public IDropHandler AddDropHandler(Type type)
    {
        return _uiBuilder.AddDropHandler(type);
    }

    public void AddHeaderItem(IWindowHeaderItem headerItem)
    {
        _uiBuilder.AddHeaderItem(headerItem);
    }

    public void AddResourceDictionary(Uri resourceUri)
    {
        _uiBuilder.AddResourceDictionary(resourceUri);
    }

    public IShutdownHandler AddShutdownHandler(Type type)
    {
        return _uiBuilder.AddShutdownHandler(type);
    }

    public void AddToolTipBuilder(IToolTipBuilder toolTipBuilder)
    {
        _uiBuilder.AddToolTipBuilder(toolTipBuilder);
    }

    public T BuildViewModel<T>() where T : class, IViewModel
    {
        return _uiBuilder.BuildViewModel<T>();
    }
}
