using System;
using System.Threading.Tasks;

using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Templating;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Fluent builder for a ribbon group holding view model T.
    /// </summary>
    public interface IRibbonGroupBuilder<T> where T : class, IViewModel
    {
        /// <summary>
        /// Synchronous form; the overload below takes an asynchronous callback.
        /// </summary>
        IRibbonGroupBuilder<T> ConfigureGroup(Action<IRibbonPageGroup<T>> groupAction);

        /// <summary>
        /// Asynchronous form; returns the builder once the callback finishes.
        /// </summary>
        Task<IRibbonGroupBuilder<T>> ConfigureGroup(Func<IRibbonPageGroup<T>, Task> groupAction);

        IRibbonGroupBuilder<T> ConfigureContent(Action<T> contentAction);

        IRibbonGroupBuilder<T> TriggerEnabled(IObservable<bool> enabledObservable);

        IRibbonGroupBuilder<T> TriggerVisibility(IObservable<bool> visibilityObservable);

        /// <summary>
        /// Trigger to allow the group to be hidden by user via ribbon customisation.
        /// This will override the normal Visiblity behaviour as hide decision is
        /// determined to be to the Configured setting of the ribbon.
        /// </summary>
        /// <param name="allowVisibilityPreference"></param>
        /// <returns></returns>
        IRibbonGroupBuilder<T> TriggerAllowVisibilityPreference(IObservable<bool> allowVisibilityPreference);

        IRibbonGroupBuilder<T> WhenDisabled(Action disabledAction);

        IRibbonGroupBuilder<T> WhenEnabled(Action enabledAction);

        IRibbonGroupBuilder<T> WhenHidden(Action hiddenAction);

        IRibbonGroupBuilder<T> WhenShown(Action shownAction);

        IRibbonGroupBuilder<T> WithCaption(string caption);

        IRibbonGroupBuilder<T> WithSortOrder(int sortOrder);

        IRibbonGroupBuilder<T> WithSortOrder(SortOrder sortOrder);

        /// <summary>
        /// Sets the data template that renders the group's content.
        /// </summary>
        IRibbonGroupBuilder<T> WithTemplate(IDataTemplateProvider uiTemplate);
    }
}
