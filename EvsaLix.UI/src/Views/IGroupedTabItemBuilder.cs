/*
 * Tab-level builder for grouped views. It redeclares the IGroupedViewBuilder chaining methods with
 * new so that they return IGroupedTabItemBuilder, and it adds caption and sort order setters.
 * Group building itself is inherited.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;

using System.Threading.Tasks;
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon.Backstage;

namespace EvsaLix.UI.Views
{
    public interface IGroupedTabItemBuilder : IGroupedViewBuilder
    {
        /// <summary>
        /// IfCreated takes an async callback and returns the builder inside a task, so the chain
        /// must await it before chaining further.
        /// </summary>
        new Task<IGroupedTabItemBuilder> IfCreated(Func<IGroupedTabItemBuilder, Task> createdAction);

        /// <summary>
        /// Here the tab callback receives an IGroupedTabItem.
        /// </summary>
        new IGroupedTabItemBuilder ConfigureTab(Action<IGroupedTabItem> tabAction);

        new IGroupedTabItemBuilder DisposeWith(CompositeDisposable compositeDisposable);

        new IGroupedTabItemBuilder DisposeWith(DisposableBase disposableBase);

        new IGroupedTabItemBuilder DisposeWith(IViewModel viewModel);

        /// <summary>
        /// Enabled state and visibility follow IObservable&lt;bool&gt; inputs, while WhenEnabled
        /// and WhenDisabled take plain callbacks.
        /// </summary>
        new IGroupedTabItemBuilder TriggerEnabled(IObservable<bool> enabledObservable);

        new IGroupedTabItemBuilder TriggerVisibility(IObservable<bool> visibilityObservable);

        new IGroupedTabItemBuilder WhenDisabled(Action disabledAction);

        new IGroupedTabItemBuilder WhenEnabled(Action enabledAction);

        new IGroupedTabItemBuilder WithCaption(string caption);

        new IGroupedTabItemBuilder WithSortOrder(int sortOrder);

        /// <summary>
        /// Sort order as a raw int or a SortOrder value.
        /// </summary>
        new IGroupedTabItemBuilder WithSortOrder(SortOrder sortOrder);
    }
}
