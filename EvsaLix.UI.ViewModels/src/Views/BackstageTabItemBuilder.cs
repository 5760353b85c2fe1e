/*
 * Wraps one single-content backstage tab view model, together with the backstage that holds it,
 * behind fluent builder interfaces. Each method sets caption, sort order, key tip or data
 * template, or attaches enable, visibility and backstage open/close triggers, then returns the
 * same builder so calls chain. The explicit ITabItemBuilder<T> members forward to the public
 * backstage-typed ones. Unlike the grouped tab builder, it builds no groups and its IfCreated is
 * synchronous. The created flag gates IfCreated and whether disposal reaches the tab.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.Templating;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.ViewModels.Backstage;
using JetBrains.Annotations;
using ReactiveUI;

namespace EvsaLix.UI.Views;

[UsedImplicitly]
internal sealed class BackstageTabItemBuilder<T> : IBackstageTabItemBuilder<T>, IAsyncDisposable
    where T : class, IViewModel
{
    private readonly BackstageViewModel _backstageViewModel;
    private readonly BackstageTabItemViewModel<T> _tabItem;

    /// <summary>
    /// No UI builder is taken because this builder never creates view models itself; created marks
    /// it as the tab's creator.
    /// </summary>
    [UsedImplicitly]
    public BackstageTabItemBuilder(BackstageViewModel backstageViewModel, BackstageTabItemViewModel<T> tabItem, bool created)
    {
        _backstageViewModel = backstageViewModel ?? throw new ArgumentNullException(nameof(backstageViewModel));
        _tabItem = tabItem ?? throw new ArgumentNullException(nameof(tabItem));
        IsCreator = created;
    }
    
    public bool IsCreator { get; }

    public ValueTask DisposeAsync()
    {
        // Disposing the builder that created the tab view model disposes it, which takes its
        // subscriptions and backstage entry with it; other users keep it.
        return IsCreator ? _tabItem?.DisposeAsync() ?? default(ValueTask) : default(ValueTask);
    }

    ITabItemBuilder<T> ITabItemBuilder<T>.ConfigureTab(Action<ITabItem> tabAction)
    {
        return ConfigureTab(tabAction);
    }

    ITabItemBuilder<T> ITabItemBuilder<T>.DisposeWith(CompositeDisposable compositeDisposable)
    {
        return DisposeWith(compositeDisposable);
    }

    ITabItemBuilder<T> ITabItemBuilder<T>.DisposeWith(DisposableBase disposableBase)
    {
        return DisposeWith(disposableBase);
    }

    ITabItemBuilder<T> ITabItemBuilder<T>.DisposeWith(IViewModel viewModel)
    {
        return DisposeWith(viewModel);
    }

    /// <inheritdoc />
    public ITabItemBuilder<T> IfCreated(Action<ITabItemBuilder<T>> createdAction)
    {
        // Only the creating builder runs the callback; any other builder returns itself unchanged.
        if (IsCreator)
        {
            createdAction(this);
        }

        return this;
    }

    ITabItemBuilder<T> ITabItemBuilder<T>.TriggerEnabled(IObservable<bool> enabledObservable)
    {
        return TriggerEnabled(enabledObservable);
    }

    ITabItemBuilder<T> ITabItemBuilder<T>.TriggerVisibility(IObservable<bool> visiblityObservable)
    {
        return TriggerVisibility(visiblityObservable);
    }

    ITabItemBuilder<T> ITabItemBuilder<T>.WhenDisabled(Action disabledAction)
    {
        return WhenDisabled(disabledAction);
    }

    ITabItemBuilder<T> ITabItemBuilder<T>.WhenEnabled(Action enabledAction)
    {
        return WhenEnabled(enabledAction);
    }

    ITabItemBuilder<T> ITabItemBuilder<T>.WithCaption(string caption)
    {
        return WithCaption(caption);
    }

    ITabItemBuilder<T> ITabItemBuilder<T>.WithSortOrder(int sortOrder)
    {
        return WithSortOrder(sortOrder);
    }

    ITabItemBuilder<T> ITabItemBuilder<T>.WithSortOrder(SortOrder sortOrder)
    {
        return WithSortOrder(sortOrder);
    }

    ITabItemBuilder<T> ITabItemBuilder<T>.WithTemplate(IDataTemplateProvider uiTemplate)
    {
        return WithTemplate(uiTemplate);
    }

    public IBackstageTabItemBuilder<T> DisposeWith(CompositeDisposable compositeDisposable)
    {
        if (compositeDisposable == null)
        {
            throw new ArgumentNullException(nameof(compositeDisposable));
        }

        // The tab view model is what gets added, so disposing the composite disposes the tab even
        // when IsCreator is false.
        compositeDisposable.Add(_tabItem);
        return this;
    }

    public IBackstageTabItemBuilder<T> DisposeWith(IViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        _tabItem.TryDisposeWith(viewModel);
        return this;
    }

    public IBackstageTabItemBuilder<T> DisposeWith(DisposableBase disposableBase)
    {
        if (disposableBase == null)
        {
            throw new ArgumentNullException(nameof(disposableBase));
        }

        // The owner receives the tab view model and disposes it independently of IsCreator.
        disposableBase.AddDisposable(_tabItem);
        return this;
    }

    public IBackstageTabItemBuilder<T> ConfigureTab(Action<IBackstageTabItem> tabAction)
    {
        if (tabAction == null)
        {
            throw new ArgumentNullException(nameof(tabAction));
        }

        tabAction(_tabItem);
        return this;
    }

    public IBackstageTabItemBuilder<T> TriggerEnabled(IObservable<bool> enabledObservable)
    {
        if (enabledObservable == null)
        {
            throw new ArgumentNullException(nameof(enabledObservable));
        }

        // The trigger's subscription is registered with the tab view model and ends when the tab
        // is disposed.
        _tabItem.AddEnabledTrigger(enabledObservable).DisposeWith(_tabItem);
        return this;
    }

    public IBackstageTabItemBuilder<T> TriggerVisibility(IObservable<bool> visiblityObservable)
    {
        if (visiblityObservable == null)
        {
            throw new ArgumentNullException(nameof(visiblityObservable));
        }

        _tabItem.AddVisibilityTrigger(visiblityObservable).DisposeWith(_tabItem);
        return this;
    }

    public IBackstageTabItemBuilder<T> WhenEnabled(Action enabledAction)
    {
        if (enabledAction == null)
        {
            throw new ArgumentNullException(nameof(enabledAction));
        }

        // WhenAnyValue emits the current value first, so an already enabled tab runs the action at
        // once, then again on each true value.
        _tabItem.WhenAnyValue(x => x.IsEnabled)
            .Where(v => v)
            .Subscribe(_ => enabledAction())
            .DisposeWith(_tabItem);
        return this;
    }

    public IBackstageTabItemBuilder<T> WhenDisabled(Action disabledAction)
    {
        if (disabledAction == null)
        {
            throw new ArgumentNullException(nameof(disabledAction));
        }

        // Runs immediately if the tab is currently disabled, and again whenever IsEnabled reports
        // false.
        _tabItem.WhenAnyValue(x => x.IsEnabled)
            .Where(v => !v)
            .Subscribe(_ => disabledAction())
            .DisposeWith(_tabItem);
        return this;
    }

    public IBackstageTabItemBuilder<T> WithCaption(string caption)
    {
        _tabItem.Caption = caption;

        return this;
    }

    public IBackstageTabItemBuilder<T> WithSortOrder(int sortOrder)
    {
        _tabItem.SortOrder = sortOrder;

        return this;
    }

    public IBackstageTabItemBuilder<T> WithSortOrder(SortOrder sortOrder)
    {
        _tabItem.SortOrder = sortOrder;

        return this;
    }

    public IBackstageTabItemBuilder<T> WithTemplate(IDataTemplateProvider uiTemplate)
    {
        // Unlike caption and key tip, the template must not be null.
        _tabItem.UITemplate = uiTemplate ?? throw new ArgumentNullException(nameof(uiTemplate));
        return this;
    }

    public IBackstageTabItemBuilder<T> WithKeyTip(string keyTip)
    {
        _tabItem.KeyTip = keyTip;

        return this;
    }

    /// <inheritdoc />
    public IBackstageTabItemBuilder<T> IfCreated(Action<IBackstageTabItemBuilder<T>> createdAction)
    {
        if (IsCreator)
        {
            createdAction(this);
        }
        
        return this;
    }

    /// <inheritdoc />
    public IBackstageTabItemBuilder<T> AppendSeparator()
    {
        // The separator sorts one above the tab's current sort order, for example 5 gives 6, so
        // call this after WithSortOrder; the added item is discarded.
        _ = _backstageViewModel.GetOrAddItem(
            new BackstageSeparatorItemViewModel
            {
                SortOrder = _tabItem.SortOrder + 1
            });

        return this;
    }

    /// <inheritdoc />
    public IBackstageTabItemBuilder<T> TriggerHideBackstage(IObservable<Unit> triggerObservable)
    {
        if (triggerObservable == null)
        {
            throw new ArgumentNullException(nameof(triggerObservable));
        }

        // Every emission closes the backstage; the subscription is owned by the tab view model.
        _ = triggerObservable.Subscribe(_ => _backstageViewModel.IsOpen = false)
            .DisposeWith(_tabItem);

        return this;
    }

    /// <inheritdoc />
    public IBackstageTabItemBuilder<T> TriggerShowBackstage(IObservable<Unit> triggerObservable)
    {
        if (triggerObservable == null)
        {
            throw new ArgumentNullException(nameof(triggerObservable));
        }

        // Every emission opens the backstage, for as long as the tab view model lives.
        _ = triggerObservable.Subscribe(_ => _backstageViewModel.IsOpen = true)
            .DisposeWith(_tabItem);

        return this;
    }
}
