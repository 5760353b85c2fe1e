/*
 * Fluent builder for a ribbon page. BuildGroup asynchronously builds a named, typed group through
 * an IRibbonGroupBuilder<T> callback and returns an IAsyncDisposable. The other methods set the
 * caption, key tip, sort order and enable and visibility triggers, and return the builder.
 */
using System;
using System.Threading.Tasks;

using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon;

namespace EvsaLix.UI.Views
{
    public interface IRibbonPageBuilder
    {
        /// <summary>
        /// Takes an existing view model; the overload below takes none.
        /// </summary>
        Task<IAsyncDisposable> BuildGroup<T>(string name, T viewModel, Func<IRibbonGroupBuilder<T>, Task> groupBuilder) where T : class, IViewModel;

        Task<IAsyncDisposable> BuildGroup<T>(string name, Func<IRibbonGroupBuilder<T>, Task> groupBuilder) where T : class, IViewModel;

        IRibbonPageBuilder Configure(Action<IRibbonPage> pageAction);

        /// <summary>
        /// IfCreated is async and yields the builder inside a task, so the chain must await it.
        /// </summary>
        Task<IRibbonPageBuilder> IfCreated(Func<IRibbonPageBuilder, Task> createdAction);

        /// <summary>
        /// Enabled state and visibility follow IObservable&lt;bool&gt; inputs, while the When
        /// methods take plain callbacks.
        /// </summary>
        IRibbonPageBuilder TriggerEnabled(IObservable<bool> enabledObservable);

        IRibbonPageBuilder TriggerVisibility(IObservable<bool> visibilityObservable);

        IRibbonPageBuilder WhenDisabled(Action disabledAction);

        IRibbonPageBuilder WhenEnabled(Action enabledAction);

        IRibbonPageBuilder WhenHidden(Action hiddenAction);

        IRibbonPageBuilder WhenShown(Action shownAction);

        IRibbonPageBuilder WithCaption(string caption);

        IRibbonPageBuilder WithKeyTip(string keyTip);
        
        /// <summary>
        /// Sort order as a raw int or a SortOrder value.
        /// </summary>
        IRibbonPageBuilder WithSortOrder(int sortOrder);

        IRibbonPageBuilder WithSortOrder(SortOrder sortOrder);
    }
}
