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
/// Defines the <see cref="RibbonGroupBuilder{T}" />
/// </summary>
/// <typeparam name="T"></typeparam>
internal sealed class RibbonGroupBuilder<T> : IRibbonGroupBuilder<T>, IAsyncDisposable where T : class, IViewModel
{
    /// <summary>
    /// Defines the _group
    /// </summary>
    private readonly RibbonPageGroupViewModel<T> _group;

    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonGroupBuilder{T}"/> class.
    /// </summary>
    /// <param name="group">The group<see cref="RibbonPageGroupViewModel{T}"/></param>
    /// <exception cref="ArgumentNullException"></exception>
    public RibbonGroupBuilder(RibbonPageGroupViewModel<T> group)
    {
        // A null group is rejected here; every other member uses _group without checking it again.
        _group = group ?? throw new ArgumentNullException(nameof(group));
    }

    /// <summary>
    /// The DisposeAsync
    /// </summary>
    /// <returns>The <see cref="ValueTask"/></returns>
    public ValueTask DisposeAsync()
    {
        if (_group != null)
        {
            // Disposing the builder disposes the group and every subscription registered on it
            // through DisposeWith.
            return _group.DisposeAsync();
        }

        return default;
    }

    /// <summary>
    /// The WithCaption
    /// </summary>
    /// <param name="caption">The caption<see cref="string"/></param>
    /// <returns>The <see cref="IRibbonGroupBuilder{T}"/></returns>
    public IRibbonGroupBuilder<T> WithCaption(string caption)
    {
        _group.Caption = caption;
        return this;
    }

    /// <summary>
    /// The ConfigureGroup
    /// </summary>
    /// <param name="groupAction">The groupAction<see cref="Action{IRibbonPageGroup{T}}"/></param>
    /// <returns>The <see cref="IRibbonGroupBuilder{T}"/></returns>
    public IRibbonGroupBuilder<T> ConfigureGroup(Action<IRibbonPageGroup<T>> groupAction)
    {
        if (groupAction == null)
        {
            throw new ArgumentNullException(nameof(groupAction));
        }

        // The callback is given the live group view model, and its changes apply immediately.
        groupAction(_group);
        return this;
    }

    /// <summary>
    /// Allows programmatic changes to the built <see cref="IRibbonPageGroup{T}"/>.
    /// </summary>
    /// <param name="groupAction"></param>
    /// <returns>
    /// The unaltered <see cref="IRibbonGroupBuilder{T}"/> instance.
    /// </returns>
    public async Task<IRibbonGroupBuilder<T>> ConfigureGroup(Func<IRibbonPageGroup<T>, Task> groupAction)
    {
        // This overload does not check groupAction for null; a null delegate throws
        // NullReferenceException here, not ArgumentNullException.
        await groupAction(_group).ConfigureAwait(false);

        return this;
    }

    /// <summary>
    /// The TriggerVisibility
    /// </summary>
    /// <param name="visibilityObservable">The visibilityObservable<see cref="IObservable{bool}"/></param>
    /// <returns>The <see cref="IRibbonGroupBuilder{T}"/></returns>
    public IRibbonGroupBuilder<T> TriggerVisibility(IObservable<bool> visibilityObservable)
    {
        // Tied to the group's lifetime, so the trigger is removed when the group is disposed.
        _group.AddVisibilityTrigger(visibilityObservable).DisposeWith(_group);

        return this;
    }

    /// <summary>
    /// The TriggerAllowVisibilityPreference
    /// </summary>
    /// <param name="allowVisibilityPreference">The allowVisibilityPreference<see cref="IObservable{bool}"/></param>
    /// <returns>The <see cref="IRibbonGroupBuilder{T}"/></returns>
    public IRibbonGroupBuilder<T> TriggerAllowVisibilityPreference(IObservable<bool> allowVisibilityPreference)
    {
        // The subscription is owned by the group and ends when the group is disposed.
        _group.AddAllowVisibilityPreferenceChangeTrigger(allowVisibilityPreference).DisposeWith(_group);

        return this;
    }

    /// <summary>
    /// The TriggerEnabled
    /// </summary>
    /// <param name="enabledObservable">The enabledObservable<see cref="IObservable{bool}"/></param>
    /// <returns>The <see cref="IRibbonGroupBuilder{T}"/></returns>
    public IRibbonGroupBuilder<T> TriggerEnabled(IObservable<bool> enabledObservable)
    {
        // The subscription is owned by the group and ends when the group is disposed.
        _group.AddEnabledTrigger(enabledObservable).DisposeWith(_group);

        return this;
    }

    /// <summary>
    /// The WhenEnabled
    /// </summary>
    /// <param name="enabledAction">The enabledAction<see cref="Action"/></param>
    /// <returns>The <see cref="IRibbonGroupBuilder{T}"/></returns>
    public IRibbonGroupBuilder<T> WhenEnabled(Action enabledAction)
    {
        // WhenAnyValue emits the current value on subscription, so the action runs immediately if
        // the group is already enabled.
        _group.WhenAnyValue(g => g.IsEnabled)
         .Where(v => v)
         .Subscribe(_ => enabledAction())
         .DisposeWith(_group);

        return this;
    }

    /// <summary>
    /// The WhenDisabled
    /// </summary>
    /// <param name="disabledAction">The disabledAction<see cref="Action"/></param>
    /// <returns>The <see cref="IRibbonGroupBuilder{T}"/></returns>
    public IRibbonGroupBuilder<T> WhenDisabled(Action disabledAction)
    {
        // The action runs immediately if the group is currently disabled, then again on each later
        // switch to disabled.
        _group.WhenAnyValue(g => g.IsEnabled)
         .Where(v => !v)
         .Subscribe(_ => disabledAction())
         .DisposeWith(_group);

        return this;
    }

    /// <summary>
    /// The WhenHidden
    /// </summary>
    /// <param name="hiddenAction">The hiddenAction<see cref="Action"/></param>
    /// <returns>The <see cref="IRibbonGroupBuilder{T}"/></returns>
    public IRibbonGroupBuilder<T> WhenHidden(Action hiddenAction)
    {
        // Fires at subscription time when the group is already hidden.
        _group.WhenAnyValue(g => g.IsVisible)
         .Where(v => !v)
         .Subscribe(_ => hiddenAction())
         .DisposeWith(_group);

        return this;
    }

    /// <summary>
    /// The WhenShown
    /// </summary>
    /// <param name="shownAction">The shownAction<see cref="Action"/></param>
    /// <returns>The <see cref="IRibbonGroupBuilder{T}"/></returns>
    public IRibbonGroupBuilder<T> WhenShown(Action shownAction)
    {
        // Fires at subscription time when the group is already visible.
        _group.WhenAnyValue(g => g.IsVisible)
         .Where(v => v)
         .Subscribe(_ => shownAction())
         .DisposeWith(_group);

        return this;
    }

    /// <summary>
    /// The WithSortOrder
    /// </summary>
    /// <param name="sortOrder">The sortOrder<see cref="int"/></param>
    /// <returns>The <see cref="IRibbonGroupBuilder{T}"/></returns>
    public IRibbonGroupBuilder<T> WithSortOrder(int sortOrder)
    {
        // An unchecked cast: any int value is stored as a SortOrder.
        _group.SortOrder = (SortOrder)sortOrder;
        return this;
    }

    /// <summary>
    /// The WithSortOrder
    /// </summary>
    /// <param name="sortOrder">The sortOrder<see cref="SortOrder"/></param>
    /// <returns>The <see cref="IRibbonGroupBuilder{T}"/></returns>
    public IRibbonGroupBuilder<T> WithSortOrder(SortOrder sortOrder)
    {
        _group.SortOrder = sortOrder;
        return this;
    }

    /// <summary>
    /// The WithTemplate
    /// </summary>
    /// <param name="uiTemplate">The uiTemplate<see cref="IDataTemplateProvider"/></param>
    /// <returns>The <see cref="IRibbonGroupBuilder{T}"/></returns>
    public IRibbonGroupBuilder<T> WithTemplate(IDataTemplateProvider uiTemplate)
    {
        // A null template throws, and the previously set template is kept.
        _group.UITemplate = uiTemplate ?? throw new ArgumentNullException(nameof(uiTemplate));

        return this;
    }

    /// <summary>
    /// The ConfigureContent
    /// </summary>
    /// <param name="contentAction">The contentAction<see cref="Action{T}"/></param>
    /// <returns>The <see cref="IRibbonGroupBuilder{T}"/></returns>
    public IRibbonGroupBuilder<T> ConfigureContent(Action<T> contentAction)
    {
        if (contentAction == null)
        {
            throw new ArgumentNullException(nameof(contentAction));
        }

        // The callback receives the group's content view model directly, not a copy.
        contentAction(_group.Content);
        return this;
    }
}
