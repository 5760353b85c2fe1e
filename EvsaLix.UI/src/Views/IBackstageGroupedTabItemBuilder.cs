/*
 * Backstage form of the grouped tab builder. It redeclares the inherited chaining methods with new
 * so that each returns IBackstageGroupedTabItemBuilder. As a result, backstage-only calls such as
 * separators and the show and hide triggers stay reachable in the middle of a chain.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon.Backstage;

namespace EvsaLix.UI.Views
{
    public interface IBackstageGroupedTabItemBuilder : IGroupedTabItemBuilder
    {
        IBackstageGroupedTabItemBuilder AppendSeparator();
        /// <summary>
        /// Builds a named group asynchronously and returns an IAsyncDisposable; the callback
        /// receives an IBackstageViewGroupBuilder&lt;T&gt;. These are not marked new because their
        /// callback type differs from the inherited BuildGroup, so they sit beside it as overloads.
        /// </summary>
        Task<IAsyncDisposable> BuildGroup<T>(string name, T viewModel, Func<IBackstageViewGroupBuilder<T>, Task> groupBuilder) where T : class, IViewModel;
        /// <summary>
        /// Same as above, but without a ready view model.
        /// </summary>
        Task<IAsyncDisposable> BuildGroup<T>(string name, Func<IBackstageViewGroupBuilder<T>, Task> groupBuilder) where T : class, IViewModel;
        /// <summary>
        /// ConfigureTab receives the tab as an IBackstageGroupedTabItem.
        /// </summary>
        IBackstageGroupedTabItemBuilder ConfigureTab(Action<IBackstageGroupedTabItem> tabAction);
        new IBackstageGroupedTabItemBuilder DisposeWith(CompositeDisposable compositeDisposable);
        new IBackstageGroupedTabItemBuilder DisposeWith(DisposableBase disposableBase);
        new IBackstageGroupedTabItemBuilder DisposeWith(IViewModel viewModel);
        /// <summary>
        /// IfCreated takes an async callback and returns the builder inside a task, so a chain must
        /// await it before continuing.
        /// </summary>
        new Task<IBackstageGroupedTabItemBuilder> IfCreated(Func<IBackstageGroupedTabItemBuilder, Task> createdAction);
        new IBackstageGroupedTabItemBuilder TriggerEnabled(IObservable<bool> enabledObservable);
        /// <summary>
        /// The show and hide triggers take IObservable&lt;Unit&gt;, which carries signals with no
        /// value, unlike the bool observables for enabled state and visibility.
        /// </summary>
        IBackstageGroupedTabItemBuilder TriggerHideBackstage(IObservable<Unit> triggerObservable);
        IBackstageGroupedTabItemBuilder TriggerShowBackstage(IObservable<Unit> triggerObservable);
        new IBackstageGroupedTabItemBuilder TriggerVisibility(IObservable<bool> visibilityObservable);
        new IBackstageGroupedTabItemBuilder WhenDisabled(Action disabledAction);
        new IBackstageGroupedTabItemBuilder WhenEnabled(Action enabledAction);
        new IBackstageGroupedTabItemBuilder WithCaption(string caption);
        new IBackstageGroupedTabItemBuilder WithKeyTip(string keyTip);
        /// <summary>
        /// Sort order as a raw int or a SortOrder value.
        /// </summary>
        new IBackstageGroupedTabItemBuilder WithSortOrder(int sortOrder);
        new IBackstageGroupedTabItemBuilder WithSortOrder(SortOrder sortOrder);
    }
}
