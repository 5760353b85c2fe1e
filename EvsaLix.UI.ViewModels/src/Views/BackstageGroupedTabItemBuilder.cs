/*
 * Wraps one grouped backstage tab view model, together with the backstage that holds it, behind
 * fluent builder interfaces. Callers use it to set the tab's caption, sort order and key tip, to
 * attach enable, visibility and backstage open/close triggers, and to build named view groups into
 * the tab. Every fluent method changes the shared tab view model and returns the same builder, so
 * calls can be chained. The explicit interface members forward to the public ones, so the
 * backstage-specific and generic grouped-tab interfaces share one implementation. The created flag
 * decides whether IfCreated callbacks run and whether disposing this builder disposes the tab.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.ViewModels.Backstage;
using JetBrains.Annotations;
using ReactiveUI;

namespace EvsaLix.UI.Views;

[UsedImplicitly]
internal sealed class BackstageGroupedTabItemBuilder : IBackstageGroupedTabItemBuilder, IAsyncDisposable
{
    private readonly BackstageViewModel _backstageViewModel;
    private readonly BackstageGroupedTabItemViewModel _tabItem;
    private readonly IUIBuilder _uiBuilder;

    /// <summary>
    /// created marks this builder as the creator of the tab view model; it gates every IfCreated
    /// overload and whether DisposeAsync disposes the tab.
    /// </summary>
    [UsedImplicitly]
    public BackstageGroupedTabItemBuilder(IUIBuilder uiBuilder, BackstageViewModel backstageViewModel, BackstageGroupedTabItemViewModel tabItem, bool created)
    {
        _uiBuilder = uiBuilder ?? throw new ArgumentNullException(nameof(uiBuilder));
        _backstageViewModel = backstageViewModel ?? throw new ArgumentNullException(nameof(backstageViewModel));
        _tabItem = tabItem ?? throw new ArgumentNullException(nameof(tabItem));
        IsCreator = created;
    }
    
    public bool IsCreator { get; }

    public ValueTask DisposeAsync()
    {
        // Disposing the builder that created the tab view model disposes it; other users keep it.
        return IsCreator ? _tabItem?.DisposeAsync() ?? default(ValueTask) : default(ValueTask);
    }

    /// <summary>
    /// Creates the group's view model through the UI builder, then forwards to the overload that
    /// takes an explicit view model, so validation and registration happen in the same order.
    /// </summary>
    public Task<IAsyncDisposable> BuildGroup<T>(string name, Func<IBackstageViewGroupBuilder<T>, Task> groupBuilder)
        where T : class, IViewModel
    {
        return BuildGroup(name, _uiBuilder.BuildViewModel<T>(), groupBuilder);
    }

    /// <summary>
    /// Has the same steps as the public overload, repeated because the callback here receives the
    /// generic IViewGroupBuilder&lt;T&gt; rather than the backstage-specific one.
    /// </summary>
    async Task<IAsyncDisposable> IGroupedViewBuilder.BuildGroup<T>(
        string name,
        Func<IViewGroupBuilder<T>, Task> groupBuilder)
    {
        if (groupBuilder == null)
        {
            throw new ArgumentNullException(nameof(groupBuilder));
        }

        // The view model is built before GetGroupBuilder validates anything, so a null result from
        // the UI builder surfaces there as an ArgumentNullException for viewModel.
        var builder = GetGroupBuilder<T>(name, _uiBuilder.BuildViewModel<T>());

        await groupBuilder(builder)
            .ConfigureAwait(false);

        // The group is attached to the tab only after the caller's callback has finished, so a
        // callback that throws leaves no half-configured group on the tab.
        builder.ConfigureGroup(g => _tabItem.GetOrAddGroup(g));

        // The group builder is returned as IAsyncDisposable so the caller controls the group's
        // lifetime separately from the tab's.
        return builder;
    }

    IGroupedTabItemBuilder IGroupedTabItemBuilder.ConfigureTab(Action<IGroupedTabItem> tabAction)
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

    /// <inheritdoc />
    public async Task<IGroupedTabItemBuilder> IfCreated(Func<IGroupedTabItemBuilder, Task> createdAction)
    {
        // A builder that did not create the tab skips the callback and just returns itself, so
        // setup placed in the callback runs only through the creating builder.
        if (IsCreator)
        {
            await createdAction(this).ConfigureAwait(false);
        }
        
        return this;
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

    IGroupedTabItemBuilder IGroupedTabItemBuilder.DisposeWith(CompositeDisposable compositeDisposable)
    {
        return DisposeWith(compositeDisposable);
    }

    IGroupedTabItemBuilder IGroupedTabItemBuilder.DisposeWith(DisposableBase disposableBase)
    {
        return DisposeWith(disposableBase);
    }

    IGroupedTabItemBuilder IGroupedTabItemBuilder.DisposeWith(IViewModel viewModel)
    {
        return DisposeWith(viewModel);
    }

    IGroupedTabItemBuilder IGroupedTabItemBuilder.TriggerEnabled(IObservable<bool> enabledObservable)
    {
        return TriggerEnabled(enabledObservable);
    }

    IGroupedTabItemBuilder IGroupedTabItemBuilder.TriggerVisibility(IObservable<bool> visibilityObservable)
    {
        return TriggerVisibility(visibilityObservable);
    }

    IGroupedTabItemBuilder IGroupedTabItemBuilder.WhenDisabled(Action disabledAction)
    {
        return WhenDisabled(disabledAction);
    }

    IGroupedTabItemBuilder IGroupedTabItemBuilder.WhenEnabled(Action enabledAction)
    {
        return WhenEnabled(enabledAction);
    }

    IGroupedTabItemBuilder IGroupedTabItemBuilder.WithCaption(string caption)
    {
        return WithCaption(caption);
    }

    IGroupedTabItemBuilder IGroupedTabItemBuilder.WithSortOrder(int sortOrder)
    {
        return WithSortOrder(sortOrder);
    }

    IGroupedTabItemBuilder IGroupedTabItemBuilder.WithSortOrder(SortOrder sortOrder)
    {
        return WithSortOrder(sortOrder);
    }

    public IBackstageGroupedTabItemBuilder DisposeWith(CompositeDisposable compositeDisposable)
    {
        if (compositeDisposable == null)
        {
            throw new ArgumentNullException(nameof(compositeDisposable));
        }

        // The tab view model itself is added, not this builder, so disposing the composite
        // disposes the tab whether or not IsCreator is set.
        compositeDisposable.Add(_tabItem);
        return this;
    }

    public IBackstageGroupedTabItemBuilder DisposeWith(IViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        _tabItem.TryDisposeWith(viewModel);
        return this;
    }

    public IBackstageGroupedTabItemBuilder DisposeWith(DisposableBase disposableBase)
    {
        if (disposableBase == null)
        {
            throw new ArgumentNullException(nameof(disposableBase));
        }

        // As with the composite overload, the owner receives the tab view model and disposes it
        // regardless of IsCreator.
        disposableBase.AddDisposable(_tabItem);
        return this;
    }

    public IBackstageGroupedTabItemBuilder ConfigureTab(Action<IBackstageGroupedTabItem> tabAction)
    {
        if (tabAction == null)
        {
            throw new ArgumentNullException(nameof(tabAction));
        }

        tabAction(_tabItem);
        return this;
    }

    public IBackstageGroupedTabItemBuilder TriggerEnabled(IObservable<bool> enabledObservable)
    {
        if (enabledObservable == null)
        {
            throw new ArgumentNullException(nameof(enabledObservable));
        }

        // The subscription returned by the trigger is registered with the tab view model, so it
        // stops when the tab is disposed.
        _tabItem.AddEnabledTrigger(enabledObservable).DisposeWith(_tabItem);
        return this;
    }

    public IBackstageGroupedTabItemBuilder TriggerVisibility(IObservable<bool> visibilityObservable)
    {
        if (visibilityObservable == null)
        {
            throw new ArgumentNullException(nameof(visibilityObservable));
        }

        _tabItem.AddVisibilityTrigger(visibilityObservable).DisposeWith(_tabItem);
        return this;
    }

    public IBackstageGroupedTabItemBuilder WhenEnabled(Action enabledAction)
    {
        if (enabledAction == null)
        {
            throw new ArgumentNullException(nameof(enabledAction));
        }

        // WhenAnyValue emits the current value on subscription, so if the tab is already enabled
        // the action runs at once, then again each time IsEnabled reports true.
        _tabItem.WhenAnyValue(static x => x.IsEnabled)
            .Where(static v => v)
            .Subscribe(_ => enabledAction())
            .DisposeWith(_tabItem);
        return this;
    }

    public IBackstageGroupedTabItemBuilder WhenDisabled(Action disabledAction)
    {
        if (disabledAction == null)
        {
            throw new ArgumentNullException(nameof(disabledAction));
        }

        // Mirror of WhenEnabled: runs immediately if the tab is currently disabled, and again each
        // time IsEnabled reports false.
        _tabItem.WhenAnyValue(static x => x.IsEnabled)
            .Where(static v => !v)
            .Subscribe(_ => disabledAction())
            .DisposeWith(_tabItem);
        return this;
    }

    public IBackstageGroupedTabItemBuilder WithCaption(string caption)
    {
        // No validation here: a null caption is passed straight to the tab view model.
        _tabItem.Caption = caption;

        return this;
    }

    public IBackstageGroupedTabItemBuilder WithSortOrder(int sortOrder)
    {
        _tabItem.SortOrder = sortOrder;

        return this;
    }

    public IBackstageGroupedTabItemBuilder WithSortOrder(SortOrder sortOrder)
    {
        _tabItem.SortOrder = sortOrder;

        return this;
    }

    public IBackstageGroupedTabItemBuilder WithKeyTip(string keyTip)
    {
        _tabItem.KeyTip = keyTip;

        return this;
    }

    /// <inheritdoc />
    public async Task<IBackstageGroupedTabItemBuilder> IfCreated(Func<IBackstageGroupedTabItemBuilder, Task> createdAction)
    {
        if (IsCreator)
        {
            await createdAction(this).ConfigureAwait(false);
        }
        
        return this;
    }

    /// <inheritdoc />
    public IBackstageGroupedTabItemBuilder AppendSeparator()
    {
        // The separator's sort order is read from the tab when this is called, one above it (a tab
        // at 10 gets a separator at 11), so set the sort order before appending; the added item is
        // discarded.
        _ = _backstageViewModel.GetOrAddItem(
            new BackstageSeparatorItemViewModel
            {
                SortOrder = _tabItem.SortOrder + 1
            });

        return this;
    }

    /// <inheritdoc />
    public async Task<IAsyncDisposable> BuildGroup<T>(string name, T viewModel, Func<IBackstageViewGroupBuilder<T>, Task> groupBuilder)
        where T : class, IViewModel
    {
        // This overload checks the callback before any group view model is wrapped, so a null
        // callback throws before anything is created.
        if (groupBuilder == null)
        {
            throw new ArgumentNullException(nameof(groupBuilder));
        }

        var builder = GetGroupBuilder<T>(name, viewModel);

        await groupBuilder(builder)
            .ConfigureAwait(false);

        builder.ConfigureGroup(g => _tabItem.GetOrAddGroup(g));

        return builder;
    }

    /// <inheritdoc />
    public IBackstageGroupedTabItemBuilder TriggerHideBackstage(IObservable<Unit> triggerObservable)
    {
        if (triggerObservable == null)
        {
            throw new ArgumentNullException(nameof(triggerObservable));
        }

        // Each emission closes the backstage; the subscription lives as long as the tab view
        // model.
        _ = triggerObservable.Subscribe(_ => _backstageViewModel.IsOpen = false)
            .DisposeWith(_tabItem);

        return this;
    }

    /// <inheritdoc />
    public IBackstageGroupedTabItemBuilder TriggerShowBackstage(IObservable<Unit> triggerObservable)
    {
        if (triggerObservable == null)
        {
            throw new ArgumentNullException(nameof(triggerObservable));
        }

        // Each emission opens the backstage; the subscription is owned by the tab view model.
        _ = triggerObservable.Subscribe(_ => _backstageViewModel.IsOpen = true)
            .DisposeWith(_tabItem);

        return this;
    }

    /// <summary>
    /// Explicit-view-model variant for the generic interface, following the same validate, build,
    /// await callback, then attach order as the public overload.
    /// </summary>
    async Task<IAsyncDisposable> IGroupedViewBuilder.BuildGroup<T>(
        string name,
        T viewModel,
        Func<IViewGroupBuilder<T>, Task> groupBuilder)
    {
        if (groupBuilder == null)
        {
            throw new ArgumentNullException(nameof(groupBuilder));
        }

        var builder = GetGroupBuilder<T>(name, viewModel);

        await groupBuilder(builder)
            .ConfigureAwait(false);

        builder.ConfigureGroup(g => _tabItem.GetOrAddGroup(g));

        return builder;
    }

    async Task<IGroupedViewBuilder> IGroupedViewBuilder.IfCreated(Func<IGroupedViewBuilder, Task> createdAction)
    {
        if (IsCreator)
        {
            await createdAction(this).ConfigureAwait(false);
        }
        
        return this;
    }

    IGroupedViewBuilder IGroupedViewBuilder.ConfigureTab(Action<IGroupedView> tabAction)
    {
        return ConfigureTab(tabAction);
    }

    /// <summary>
    /// Checks the view model before the name; a null, empty or whitespace name throws
    /// ArgumentNullException. The new group is not yet attached to the tab: callers do that through
    /// ConfigureGroup after configuring it.
    /// </summary>
    private BackstageViewGroupBuilder<T> GetGroupBuilder<T>(string name, T viewModel)
        where T : class, IViewModel
    {
        if (viewModel == null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        var viewGroup = new ViewGroupViewModel<T>(name, viewModel);
        return new BackstageViewGroupBuilder<T>(_backstageViewModel, _tabItem, viewGroup);
    }
}
