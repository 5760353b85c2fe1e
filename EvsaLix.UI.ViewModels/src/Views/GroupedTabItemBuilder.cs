/*
 * Configures one shared GroupedTabItemViewModel through a fluent API: each method changes the tab
 * item, such as its caption, sort order, template, triggers or callbacks, and returns this builder
 * so calls can be chained. Subscriptions created here are registered with the tab item itself, so
 * they end when the tab item is disposed. View groups are built in two steps: the caller's
 * delegate configures a ViewGroupBuilder, then the group is registered with the tab. The created
 * flag records whether this builder made the tab item; it controls whether IfCreated actions run
 * and whether DisposeAsync disposes the item, so builders that only reuse an existing tab leave it
 * alive.
 */
using System.Reactive.Disposables;
using EvsaLix.Extensions;
using System.Reactive.Linq;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.Templating;
using EvsaLix.UI.ViewModels;
using ReactiveUI;
using SortOrder = EvsaLix.Extensions.ValueTypes.SortOrder;

namespace EvsaLix.UI.Views;

/// <summary>
/// Represents a builder for setting style on a grouped tab item and building groups.
/// </summary>
internal sealed class GroupedTabItemBuilder : IGroupedTabItemBuilder, IAsyncDisposable
{
    private readonly GroupedTabItemViewModel _tabItem;
    private readonly IUIBuilder _uiBuilder;

    /// <summary>
    /// Represents a builder for setting style on a grouped tab item and building groups.
    /// </summary>
    public GroupedTabItemBuilder(IUIBuilder uiBuilder, GroupedTabItemViewModel tabItem, bool created)
    {
        _uiBuilder = uiBuilder ?? throw new ArgumentNullException(nameof(uiBuilder));
        _tabItem = tabItem ?? throw new ArgumentNullException(nameof(tabItem));
        // True only for the builder that created the tab item; every other builder sharing the
        // same item gets false.
        IsCreator = created;
    }

    /// <inheritdoc />
    public bool IsCreator { get; }

    /// <inheritdoc />
    public ValueTask DisposeAsync()
    {
        // Disposing the builder that created the tab item disposes it; other users keep it.
        return IsCreator ? _tabItem?.DisposeAsync() ?? default : default;
    }

    /// <inheritdoc />
    public Task<IAsyncDisposable> BuildGroup<T>(string name,
        Func<IViewGroupBuilder<T>, Task> groupBuilder) where T : class, IViewModel
    {
        // A fresh view model is built through the UI builder on every call, then the overload
        // taking an explicit view model does the work.
        return BuildGroup(name, _uiBuilder.BuildViewModel<T>(), groupBuilder);
    }

    /// <inheritdoc />
    public IGroupedTabItemBuilder DisposeWith(CompositeDisposable compositeDisposable)
    {
        if (compositeDisposable == null)
        {
            throw new ArgumentNullException(nameof(compositeDisposable));
        }

        // The tab item itself, not this builder, is added, so disposing the composite disposes the
        // tab item whether or not this builder is the creator.
        compositeDisposable.Add(_tabItem);
        return this;
    }

    /// <inheritdoc />
    public IGroupedTabItemBuilder DisposeWith(IViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        // The tab item's lifetime is handed to the given view model through TryDisposeWith.
        _tabItem.TryDisposeWith(viewModel);
        return this;
    }

    /// <inheritdoc />
    public IGroupedTabItemBuilder DisposeWith(DisposableBase disposableBase)
    {
        if (disposableBase == null)
        {
            throw new ArgumentNullException(nameof(disposableBase));
        }

        // The tab item is registered with the given owner, which then disposes it with its own
        // disposables.
        disposableBase.AddDisposable(_tabItem);
        return this;
    }

    /// <inheritdoc />
    public IGroupedTabItemBuilder ConfigureTab(Action<IGroupedTabItem> tabAction)
    {
        if (tabAction == null)
        {
            throw new ArgumentNullException(nameof(tabAction));
        }

        // The action runs synchronously, right away, against the live tab item.
        tabAction(_tabItem);
        return this;
    }

    /// <inheritdoc />
    public IGroupedTabItemBuilder TriggerEnabled(IObservable<bool> enabledObservable)
    {
        if (enabledObservable == null)
        {
            throw new ArgumentNullException(nameof(enabledObservable));
        }

        // The subscription returned for the trigger is owned by the tab item, so the trigger stops
        // when the tab item is disposed.
        _tabItem.AddEnabledTrigger(enabledObservable).DisposeWith(_tabItem);
        return this;
    }

    /// <inheritdoc />
    public IGroupedTabItemBuilder TriggerVisibility(IObservable<bool> visibilityObservable)
    {
        if (visibilityObservable == null)
        {
            throw new ArgumentNullException(nameof(visibilityObservable));
        }

        _tabItem.AddVisibilityTrigger(visibilityObservable).DisposeWith(_tabItem);
        return this;
    }

    /// <inheritdoc />
    public IGroupedTabItemBuilder WhenEnabled(Action enabledAction)
    {
        if (enabledAction == null)
        {
            throw new ArgumentNullException(nameof(enabledAction));
        }

        // WhenAnyValue emits the current value on subscription, so the action runs immediately if
        // the tab is already enabled, and then again each time IsEnabled changes to true.
        _tabItem.WhenAnyValue(x => x.IsEnabled).Where(v => v).Subscribe(_ => enabledAction()).DisposeWith(_tabItem);

        return this;
    }

    /// <inheritdoc />
    public IGroupedTabItemBuilder WhenDisabled(Action disabledAction)
    {
        if (disabledAction == null)
        {
            throw new ArgumentNullException(nameof(disabledAction));
        }

        // Mirror of WhenEnabled: runs at once if the tab is currently disabled, then on each
        // change of IsEnabled to false.
        _tabItem.WhenAnyValue(x => x.IsEnabled).Where(v => !v).Subscribe(_ => disabledAction()).DisposeWith(_tabItem);

        return this;
    }

    /// <inheritdoc />
    public IGroupedTabItemBuilder WithCaption(string caption)
    {
        _tabItem.Caption = caption;
        return this;
    }

    /// <inheritdoc />
    public IGroupedTabItemBuilder WithSortOrder(int sortOrder)
    {
        // The plain integer is wrapped in a SortOrder; for example 10 is stored as new
        // SortOrder(10).
        _tabItem.SortOrder = new SortOrder(sortOrder);
        return this;
    }

    /// <inheritdoc />
    public IGroupedTabItemBuilder WithSortOrder(SortOrder sortOrder)
    {
        _tabItem.SortOrder = sortOrder;
        return this;
    }

    /// <inheritdoc />
    public async Task<IGroupedTabItemBuilder> IfCreated(Func<IGroupedTabItemBuilder, Task> createdAction)
    {
        // The action runs only on the creating builder; for a reused tab item this returns the
        // builder without calling it.
        if (IsCreator)
        {
            await createdAction(this).ConfigureAwait(false);
        }

        return this;
    }

    /// <inheritdoc />
    public async Task<IAsyncDisposable> BuildGroup<T>(string name, T viewModel,
        Func<IViewGroupBuilder<T>, Task> groupBuilder) where T : class, IViewModel
    {
        if (groupBuilder is null)
        {
            throw new ArgumentNullException(nameof(groupBuilder));
        }

        // Name and view model are checked and wrapped in a new ViewGroupViewModel before the
        // caller's delegate sees the builder.
        var builder = GetGroupBuilder<T>(name, viewModel);
        await groupBuilder(builder).ConfigureAwait(false);
        // Registration with the tab happens only after the caller's delegate has finished
        // configuring the group; if the delegate throws, the group is never added.
        builder.ConfigureGroup(g => _tabItem.GetOrAddGroup(g));
        // The group builder is returned as the handle the caller disposes to release the group.
        return builder;
    }

    /// <inheritdoc />
    public IGroupedTabItemBuilder WithTemplate(IDataTemplateProvider uiTemplate)
    {
        // A null template throws before the tab item is changed.
        _tabItem.UITemplate = uiTemplate ?? throw new ArgumentNullException(nameof(uiTemplate));
        return this;
    }

    /// <summary>
    /// The view model is checked before the name; a name that is empty or only whitespace, such as
    /// "  ", also throws ArgumentNullException rather than ArgumentException.
    /// </summary>
    private static ViewGroupBuilder<T> GetGroupBuilder<T>(string name, T viewModel) where T : class, IViewModel
    {
        if (viewModel is null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        var group = new ViewGroupViewModel<T>(name, viewModel);
        return new ViewGroupBuilder<T>(group);
    }

    /// <summary>
    /// Explicit interface form of IfCreated with the same creator-only behaviour, returning the
    /// more general builder type.
    /// </summary>
    async Task<IGroupedViewBuilder> IGroupedViewBuilder.IfCreated(Func<IGroupedViewBuilder, Task> createdAction)
    {
        if (IsCreator)
        {
            await createdAction(this).ConfigureAwait(false);
        }

        return this;
    }

    /// <summary>
    /// The Action&lt;IGroupedView&gt; is passed to the tab-specific overload through delegate
    /// contravariance, so the action receives the tab item as an IGroupedView.
    /// </summary>
    IGroupedViewBuilder IGroupedViewBuilder.ConfigureTab(Action<IGroupedView> tabAction)
    {
        return ConfigureTab(tabAction);
    }

    IGroupedViewBuilder IGroupedViewBuilder.DisposeWith(CompositeDisposable compositeDisposable)
    {
        return DisposeWith(compositeDisposable);
    }

    IGroupedViewBuilder IGroupedViewBuilder.DisposeWith(DisposableBase disposableBase)
    {
        return DisposeWith(disposableBase);
    }

    IGroupedViewBuilder IGroupedViewBuilder.DisposeWith(IViewModel viewModel)
    {
        return DisposeWith(viewModel);
    }

    IGroupedViewBuilder IGroupedViewBuilder.TriggerEnabled(IObservable<bool> enabledObservable)
    {
        return TriggerEnabled(enabledObservable);
    }

    IGroupedViewBuilder IGroupedViewBuilder.TriggerVisibility(IObservable<bool> visibilityObservable)
    {
        return TriggerVisibility(visibilityObservable);
    }

    IGroupedViewBuilder IGroupedViewBuilder.WhenDisabled(Action disabledAction)
    {
        return WhenDisabled(disabledAction);
    }

    IGroupedViewBuilder IGroupedViewBuilder.WhenEnabled(Action enabledAction)
    {
        return WhenEnabled(enabledAction);
    }
}
