/*
 * Fluent builder for a ribbon category. BuildPage asynchronously builds a named page through an
 * IRibbonPageBuilder callback and returns an IAsyncDisposable. The other methods return the
 * builder, so setters chain.
 */
using System;
using System.Threading.Tasks;
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon;

namespace EvsaLix.UI.Views
{
    public interface IRibbonCategoryBuilder
    {
        Task<IAsyncDisposable> BuildPage(string name, Func<IRibbonPageBuilder, Task> pageBuilder);
        IRibbonCategoryBuilder ConfigureCategory(Action<IRibbonCategory> categoryAction);
        /// <summary>
        /// IfCreated takes an async callback and returns the builder inside a task, so the chain
        /// must await it.
        /// </summary>
        Task<IRibbonCategoryBuilder> IfCreated(Func<IRibbonCategoryBuilder, Task> categoryBuilderAction);
        /// <summary>
        /// Enabled state and visibility follow IObservable&lt;bool&gt; inputs; the When methods
        /// take plain callbacks.
        /// </summary>
        IRibbonCategoryBuilder TriggerEnabled(IObservable<bool> enabledObservable);
        IRibbonCategoryBuilder TriggerVisibility(IObservable<bool> visibilityObservable);
        IRibbonCategoryBuilder WhenDisabled(Action disabledAction);
        IRibbonCategoryBuilder WhenEnabled(Action enabledAction);
        IRibbonCategoryBuilder WhenHidden(Action hiddenAction);
        IRibbonCategoryBuilder WhenShown(Action shownAction);
        IRibbonCategoryBuilder WithCaption(string caption);
        /// <summary>
        /// Background and foreground each take either a System.Windows.Media.Color or a string.
        /// </summary>
        IRibbonCategoryBuilder WithColor(System.Windows.Media.Color color);
        IRibbonCategoryBuilder WithColor(string color);
        IRibbonCategoryBuilder WithForeground(System.Windows.Media.Color color);
        IRibbonCategoryBuilder WithForeground(string color);
        IRibbonCategoryBuilder WithSortOrder(int sortOrder);
        /// <summary>
        /// Sort order as a raw int or a SortOrder value.
        /// </summary>
        IRibbonCategoryBuilder WithSortOrder(SortOrder sortOrder);
    }
}
