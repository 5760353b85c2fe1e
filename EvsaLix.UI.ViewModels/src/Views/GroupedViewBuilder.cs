/*
 * Configures one shared GroupedViewsViewModel through a fluent API in the same way as the tab-item
 * builder: each method changes the views item and returns this builder for chaining. Enable and
 * visibility triggers and the enabled and disabled callbacks are subscriptions owned by the views
 * item, so they end with it. New view groups are configured by the caller's delegate on a
 * ViewGroupBuilder and only then registered with the views item. The created flag decides whether
 * IfCreated actions run and whether DisposeAsync disposes the shared item.
 */
using System.Reactive.Disposables;
using EvsaLix.Extensions;
using System.Reactive.Linq;
using EvsaLix.UI.ViewModels;
using ReactiveUI;

namespace EvsaLix.UI.Views;

/// <summary>
/// Represents a builder for setting style on a grouped tab item and building groups.
/// </summary>
public sealed class GroupedViewBuilder : IGroupedViewBuilder
{
    private readonly IUIBuilder _uiBuilder;
    private readonly GroupedViewsViewModel _viewsItem;

    /// <summary>
    /// Represents a builder for setting style on a grouped tab item and building groups.
    /// </summary>
    public GroupedViewBuilder(IUIBuilder uiBuilder, GroupedViewsViewModel viewsItem, bool created)
    {
        _uiBuilder = uiBuilder ?? throw new ArgumentNullException(nameof(uiBuilder));
        _viewsItem = viewsItem;
        // True only for the builder that created the views item; other builders reusing it get
        // false.
        IsCreator = created;
    }

    /// <inheritdoc />
    public bool IsCreator { get; }

    /// <inheritdoc />
    public ValueTask DisposeAsync()
    {
        // Only the builder that created the shared views item disposes it.
        return IsCreator ? _viewsItem?.DisposeAsync() ?? default : default;
    }

    /// <inheritdoc />
    public Task<IAsyncDisposable> BuildGroup<T>(string name,
        Func<IViewGroupBuilder<T>, Task> groupBuilder) where T : class, IViewModel
    {
        // Builds a new view model through the UI builder on each call and delegates to the
        // overload taking an explicit view model.
        return BuildGroup(name, _uiBuilder.BuildViewModel<T>(), groupBuilder);
    }

    /// <inheritdoc />
    public async Task<IAsyncDisposable> BuildGroup<T>(string name, T viewModel,
        Func<IViewGroupBuilder<T>, Task> groupBuilder) where T : class, IViewModel
    {
        if (groupBuilder is null)
        {
            throw new ArgumentNullException(nameof(groupBuilder));
        }

        // Name and view model are validated and wrapped in a new group before the caller's
        // delegate runs.
        var builder = GetGroupBuilder<T>(name, viewModel);
        await groupBuilder(builder).ConfigureAwait(false);
        // The group is registered with the views item only after the delegate has completed; a
        // throwing delegate leaves the views item unchanged.
        builder.ConfigureGroup(g => _viewsItem.GetOrAddGroup(g));
        return builder;
    }

    /// <summary>
    /// Explicit interface form with the same rule as the public IfCreated: the action runs only on
    /// the creating builder.
    /// </summary>
    async Task<IGroupedViewBuilder> IGroupedViewBuilder.IfCreated(Func<IGroupedViewBuilder, Task> createdAction)
    {
        if (IsCreator)
        {
            await createdAction(this).ConfigureAwait(false);
        }

        return this;
    }

    /// <inheritdoc />
    public IGroupedViewBuilder DisposeWith(CompositeDisposable compositeDisposable)
    {
        if (compositeDisposable == null)
        {
            throw new ArgumentNullException(nameof(compositeDisposable));
        }

        // The views item itself is added, so the composite disposes it regardless of IsCreator.
        compositeDisposable.Add(_viewsItem);
        return this;
    }

    /// <inheritdoc />
    public IGroupedViewBuilder DisposeWith(IViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        // Ties the views item's lifetime to the given view model through TryDisposeWith.
        _viewsItem.TryDisposeWith(viewModel);
        return this;
    }

    /// <inheritdoc />
    public IGroupedViewBuilder DisposeWith(DisposableBase disposableBase)
    {
        if (disposableBase == null)
        {
            throw new ArgumentNullException(nameof(disposableBase));
        }

        disposableBase.AddDisposable(_viewsItem);
        return this;
    }

    /// <inheritdoc />
    public IGroupedViewBuilder ConfigureTab(Action<IGroupedView> tabAction)
    {
        if (tabAction == null)
        {
            throw new ArgumentNullException(nameof(tabAction));
        }

        // The action runs synchronously on the live views item.
        tabAction(_viewsItem);
        return this;
    }

    /// <inheritdoc />
    public IGroupedViewBuilder TriggerEnabled(IObservable<bool> enabledObservable)
    {
        if (enabledObservable == null)
        {
            throw new ArgumentNullException(nameof(enabledObservable));
        }

        // The trigger subscription is owned by the views item and stops when it is disposed.
        _viewsItem.AddEnabledTrigger(enabledObservable).DisposeWith(_viewsItem);
        return this;
    }

    /// <inheritdoc />
    public IGroupedViewBuilder TriggerVisibility(IObservable<bool> visibilityObservable)
    {
        if (visibilityObservable == null)
        {
            throw new ArgumentNullException(nameof(visibilityObservable));
        }

        _viewsItem.AddVisibilityTrigger(visibilityObservable).DisposeWith(_viewsItem);
        return this;
    }

    /// <inheritdoc />
    public IGroupedViewBuilder WhenEnabled(Action enabledAction)
    {
        if (enabledAction == null)
        {
            throw new ArgumentNullException(nameof(enabledAction));
        }

        // WhenAnyValue emits the current value first, so the action runs at once if already
        // enabled, then on each change of IsEnabled to true.
        _viewsItem.WhenAnyValue(x => x.IsEnabled).Where(v => v).Subscribe(_ => enabledAction()).DisposeWith(_viewsItem);

        return this;
    }

    /// <inheritdoc />
    public IGroupedViewBuilder WhenDisabled(Action disabledAction)
    {
        if (disabledAction == null)
        {
            throw new ArgumentNullException(nameof(disabledAction));
        }

        // Runs at once if currently disabled, then on each change of IsEnabled to false.
        _viewsItem.WhenAnyValue(x => x.IsEnabled).Where(v => !v).Subscribe(_ => disabledAction()).DisposeWith(_viewsItem);

        return this;
    }

    /// <inheritdoc />
    public async Task<IGroupedViewBuilder> IfCreated(Func<IGroupedViewBuilder, Task> createdAction)
    {
        // Skipped for builders that did not create the views item; the builder is returned either
        // way.
        if (IsCreator)
        {
            await createdAction(this).ConfigureAwait(false);
        }

        return this;
    }

    /// <summary>
    /// The view model is checked before the name; a whitespace-only name throws
    /// ArgumentNullException.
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
}
