/*
 * Configures a view group shown in a backstage tab through a fluent builder. Each method changes
 * the group or its content, or subscribes to its state, and returns the builder for chaining. The
 * explicit IViewGroupBuilder members forward to public methods that return the backstage
 * interface. Subscriptions on the group's enabled and visible states are tied to the group through
 * DisposeWith. Subscriptions that open or close the backstage are tied to the tab instead.
 * Disposing the builder disposes the group.
 */
namespace EvsaLix.UI.Views;

using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using global::EvsaLix.Extensions.ValueTypes;
using global::EvsaLix.UI.Ribbon.Backstage;
using global::EvsaLix.UI.Templating;
using global::EvsaLix.UI.ViewModels;
using global::EvsaLix.UI.ViewModels.Backstage;
using ReactiveUI;

internal sealed class BackstageViewGroupBuilder<T> : IBackstageViewGroupBuilder<T>, IAsyncDisposable
    where T : class, IViewModel
{
    /// <summary>
    /// The backstage whose IsOpen flag the show and hide triggers set.
    /// </summary>
    private readonly BackstageViewModel _backstage;
    private readonly ViewGroupViewModel<T> _group;
    /// <summary>
    /// The tab that owns the backstage open and close subscriptions, so they follow the tab's
    /// lifetime rather than the group's.
    /// </summary>
    private readonly BackstageGroupedTabItemViewModel _tab;

    public BackstageViewGroupBuilder(BackstageViewModel backstage, BackstageGroupedTabItemViewModel tab, ViewGroupViewModel<T> group)
    {
        _backstage = backstage ?? throw new ArgumentNullException(nameof(backstage));
        _tab = tab ?? throw new ArgumentNullException(nameof(tab));
        _group = group ?? throw new ArgumentNullException(nameof(group));
    }

    #region ValueTask interface members

    [SuppressMessage("Major Bug", "S2952:Classes should \"Dispose\" of members from the classes' own \"Dispose\" methods", Justification = "ValueTask interface members are a different method!")]
    public ValueTask DisposeAsync()
    {
        // Disposing the builder passes disposal on to the group, along with whatever was attached
        // to it through DisposeWith below.
        return _group?.DisposeAsync() ?? default;
    }

    #endregion

    #region IViewGroupBuilder<T> interface members

    /// <summary>
    /// Each explicit member forwards to the public method of the same name, so both interfaces
    /// share one implementation.
    /// </summary>
    IViewGroupBuilder<T> IViewGroupBuilder<T>.WhenShown(Action shownAction)
    {
        return WhenShown(shownAction);
    }

    IViewGroupBuilder<T> IViewGroupBuilder<T>.WithCaption(string caption)
    {
        return WithCaption(caption);
    }

    IViewGroupBuilder<T> IViewGroupBuilder<T>.WithSortOrder(int sortOrder)
    {
        return WithSortOrder(sortOrder);
    }

    IViewGroupBuilder<T> IViewGroupBuilder<T>.WithSortOrder(SortOrder sortOrder)
    {
        return WithSortOrder(sortOrder);
    }

    IViewGroupBuilder<T> IViewGroupBuilder<T>.WithTemplate(IDataTemplateProvider templateScope)
    {
        return WithTemplate(templateScope);
    }

    #endregion

    #region IBackstageViewGroupBuilder<T> interface members

    public IBackstageViewGroupBuilder<T> WithCaption(string caption)
    {
        _group.Caption = caption;

        return this;
    }

    public IBackstageViewGroupBuilder<T> WithSortOrder(int sortOrder)
    {
        _group.SortOrder = (SortOrder)sortOrder;

        return this;
    }

    public IBackstageViewGroupBuilder<T> WithSortOrder(SortOrder sortOrder)
    {
        _group.SortOrder = sortOrder;

        return this;
    }

    public IBackstageViewGroupBuilder<T> WithTemplate(IDataTemplateProvider templateScope)
    {
        // A null template is rejected, whereas WithCaption accepts any string, including null.
        _group.UITemplate = templateScope ?? throw new ArgumentNullException(nameof(templateScope));

        return this;
    }

    #endregion

    #region IViewGroupBuilder<T> interface members

    IViewGroupBuilder<T> IViewGroupBuilder<T>.ConfigureContent(Action<T> contentAction)
    {
        return ConfigureContent(contentAction);
    }

    IViewGroupBuilder<T> IViewGroupBuilder<T>.ConfigureGroup(Action<IViewGroup<T>> groupAction)
    {
        return ConfigureGroup(groupAction);
    }

    IViewGroupBuilder<T> IViewGroupBuilder<T>.TriggerEnabled(IObservable<bool> enabledObservable)
    {
        return TriggerEnabled(enabledObservable);
    }

    IViewGroupBuilder<T> IViewGroupBuilder<T>.TriggerVisibility(IObservable<bool> visibilityObservable)
    {
        return TriggerVisibility(visibilityObservable);
    }

    IViewGroupBuilder<T> IViewGroupBuilder<T>.WhenDisabled(Action disabledAction)
    {
        return WhenDisabled(disabledAction);
    }

    IViewGroupBuilder<T> IViewGroupBuilder<T>.WhenEnabled(Action enabledAction)
    {
        return WhenEnabled(enabledAction);
    }

    IViewGroupBuilder<T> IViewGroupBuilder<T>.WhenHidden(Action hiddenAction)
    {
        return WhenHidden(hiddenAction);
    }

    #endregion

    /// <summary>
    /// Configures the group.
    /// </summary>
    /// <param name="groupAction">The group action.</param>
    /// <returns>The builder.</returns>
    /// <exception cref="ArgumentNullException">groupAction</exception>
    public IBackstageViewGroupBuilder<T> ConfigureGroup(Action<IViewGroup<T>> groupAction)
    {
        if (groupAction == null)
        {
            throw new ArgumentNullException(nameof(groupAction));
        }

        // The action runs once, immediately, against the group itself.
        groupAction(_group);

        return this;
    }
    
    /// <summary>
    /// Configures the content.
    /// </summary>
    /// <param name="contentAction">The content action.</param>
    /// <returns>The builder.</returns>
    /// <exception cref="ArgumentNullException">contentAction</exception>
    public IBackstageViewGroupBuilder<T> ConfigureContent(Action<T> contentAction)
    {
        if (contentAction == null)
        {
            throw new ArgumentNullException(nameof(contentAction));
        }

        // The action runs once, now, against the group's current Content.
        contentAction(_group.Content);

        return this;
    }

    /// <summary>
    /// Triggers the visibility based on an Observable Boolean.
    /// </summary>
    /// <param name="visibilityObservable">The visibility observable.</param>
    /// <returns>The builder.</returns>
    public IBackstageViewGroupBuilder<T> TriggerVisibility(IObservable<bool> visibilityObservable)
    {
        // No null check here; a null observable is passed straight to AddVisibilityTrigger.
        _group.AddVisibilityTrigger(visibilityObservable)
            .DisposeWith(_group);

        return this;
    }

    /// <summary>
    /// Triggers the enabled based on an Observable Boolean.
    /// </summary>
    /// <param name="enabledObservable">The enabled observable.</param>
    /// <returns>The builder.</returns>
    public IBackstageViewGroupBuilder<T> TriggerEnabled(IObservable<bool> enabledObservable)
    {
        // The trigger's subscription is disposed with the group, like the visibility trigger.
        _group.AddEnabledTrigger(enabledObservable).DisposeWith(_group);

        return this;
    }

    /// <summary>
    /// Takes an action when enabled.
    /// </summary>
    /// <param name="enabledAction">The enabled action.</param>
    /// <returns>The builder.</returns>
    public IBackstageViewGroupBuilder<T> WhenEnabled(Action enabledAction)
    {
        // ReactiveUI's WhenAnyValue emits the current value on subscribe, so an already enabled
        // group runs the action at once. The action then runs whenever IsEnabled is observed as
        // true again.
        _group.WhenAnyValue(g => g.IsEnabled)
            .Where(v => v)
            .Subscribe(_ =>
            {
                enabledAction();
            })
            .DisposeWith(_group);

        return this;
    }

    /// <summary>
    /// Takes an action when disabled.
    /// </summary>
    /// <param name="disabledAction">The disabled action.</param>
    /// <returns>The builder.</returns>
    public IBackstageViewGroupBuilder<T> WhenDisabled(Action disabledAction)
    {
        // Mirrors WhenEnabled: the action runs for each observed false value, including the
        // initial one if the group starts disabled.
        _group.WhenAnyValue(g => g.IsEnabled)
            .Where(v => !v)
            .Subscribe(_ =>
            {
                disabledAction();
            })
            .DisposeWith(_group);

        return this;
    }

    /// <summary>
    /// Takes an action when hidden.
    /// </summary>
    /// <param name="hiddenAction">The hidden action.</param>
    /// <returns>The builder.</returns>
    public IBackstageViewGroupBuilder<T> WhenHidden(Action hiddenAction)
    {
        // Runs for each observed false IsVisible value, including the initial one when the group
        // starts hidden.
        _group.WhenAnyValue(g => g.IsVisible)
            .Where(v => !v)
            .Subscribe(_ =>
            {
                hiddenAction();
            })
            .DisposeWith(_group);

        return this;
    }

    /// <summary>
    /// Takes an action when shown.
    /// </summary>
    /// <param name="shownAction">The shown action.</param>
    /// <returns>The builder.</returns>
    public IBackstageViewGroupBuilder<T> WhenShown(Action shownAction)
    {
        // Runs for each observed true IsVisible value, including the initial one when the group is
        // already visible.
        _group.WhenAnyValue(g => g.IsVisible)
            .Where(v => v)
            .Subscribe(_ =>
            {
                shownAction();
            })
            .DisposeWith(_group);

        return this;
    }

    /// <summary>
    /// Triggers the hide backstage.
    /// </summary>
    /// <param name="triggerObservable">The trigger observable.</param>
    /// <returns>The builder.</returns>
    /// <exception cref="ArgumentNullException">triggerObservable</exception>
    public IBackstageViewGroupBuilder<T> TriggerHideBackstage(IObservable<Unit> triggerObservable)
    {
        if (triggerObservable == null)
        {
            throw new ArgumentNullException(nameof(triggerObservable));
        }

        // Every emission closes the backstage. The subscription lives with the tab, so it outlasts
        // disposal of the builder and its group.
        triggerObservable.Subscribe(_ => _backstage.IsOpen = false)
            .DisposeWith(_tab);

        return this;
    }

    /// <summary>
    /// Triggers the show backstage.
    /// </summary>
    /// <param name="triggerObservable">The trigger observable.</param>
    /// <returns>The builder.</returns>
    /// <exception cref="ArgumentNullException">triggerObservable</exception>
    public IBackstageViewGroupBuilder<T> TriggerShowBackstage(IObservable<Unit> triggerObservable)
    {
        if (triggerObservable == null)
        {
            throw new ArgumentNullException(nameof(triggerObservable));
        }

        // Every emission opens the backstage; this subscription is also tied to the tab.
        triggerObservable.Subscribe(_ => _backstage.IsOpen = true)
            .DisposeWith(_tab);

        return this;
    }
}
