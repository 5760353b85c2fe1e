/*
 * Fluent builder for a single ribbon item bound to a view model of type T. Each method returns the
 * builder, so settings chain.
 */
using System;
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Templating;

namespace EvsaLix.UI.Views
{
    public interface IRibbonItemBuilder<T> where T : class, IViewModel
    {
        /// <summary>
        /// ConfigureContent passes the T to its callback, and ConfigureItem passes an
        /// IRibbonItem&lt;T&gt;.
        /// </summary>
        IRibbonItemBuilder<T> ConfigureContent(Action<T> contentAction);
        IRibbonItemBuilder<T> ConfigureItem(Action<IRibbonItem<T>> itemAction);
        /// <summary>
        /// Enabled state and visibility follow IObservable&lt;bool&gt; inputs, while the When
        /// methods take plain callbacks.
        /// </summary>
        IRibbonItemBuilder<T> TriggerEnabled(IObservable<bool> enabledObservable);
        IRibbonItemBuilder<T> TriggerVisibility(IObservable<bool> visibilityObservable);
        IRibbonItemBuilder<T> WhenDisabled(Action disabledAction);
        IRibbonItemBuilder<T> WhenEnabled(Action enabledAction);
        IRibbonItemBuilder<T> WhenHidden(Action hiddenAction);
        IRibbonItemBuilder<T> WhenShown(Action shownAction);
        IRibbonItemBuilder<T> WithSortOrder(int sortOrder);
        IRibbonItemBuilder<T> WithSortOrder(SortOrder sortOrder);
        /// <summary>
        /// This builder has no caption or key tip setter; its only template input is the
        /// IDataTemplateProvider given here.
        /// </summary>
        IRibbonItemBuilder<T> WithTemplate(IDataTemplateProvider uiTemplate);
    }
}
