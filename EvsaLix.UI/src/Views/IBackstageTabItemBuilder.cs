/*
 * Backstage form of the tab item builder for a typed view model. It redeclares inherited chaining
 * methods with new so that the chain keeps returning IBackstageTabItemBuilder<T>. It also adds
 * separators, tab configuration and backstage show and hide triggers.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.Templating;

namespace EvsaLix.UI.Views
{
    public interface IBackstageTabItemBuilder<T> : ITabItemBuilder<T> where T : class, IViewModel
    {
        IBackstageTabItemBuilder<T> AppendSeparator();

        /// <summary>
        /// The callback receives the tab as an IBackstageTabItem.
        /// </summary>
        IBackstageTabItemBuilder<T> ConfigureTab(Action<IBackstageTabItem> tabAction);

        new IBackstageTabItemBuilder<T> DisposeWith(CompositeDisposable compositeDisposable);

        new IBackstageTabItemBuilder<T> DisposeWith(DisposableBase disposableBase);

        new IBackstageTabItemBuilder<T> DisposeWith(IViewModel viewModel);

        /// <summary>
        /// Unlike the grouped builder's IfCreated, this one is synchronous: it takes an Action and
        /// returns the builder directly, with no Task.
        /// </summary>
        new IBackstageTabItemBuilder<T> IfCreated(Action<IBackstageTabItemBuilder<T>> createdAction);

        new IBackstageTabItemBuilder<T> TriggerEnabled(IObservable<bool> enabledObservable);

        /// <summary>
        /// The show and hide triggers take IObservable&lt;Unit&gt;, so a value carries no data
        /// beyond the fact that it arrived.
        /// </summary>
        IBackstageTabItemBuilder<T> TriggerHideBackstage(IObservable<Unit> triggerObservable);

        IBackstageTabItemBuilder<T> TriggerShowBackstage(IObservable<Unit> triggerObservable);

        /// <summary>
        /// Visibility and enabled state follow IObservable&lt;bool&gt; inputs, while WhenEnabled
        /// and WhenDisabled take plain callbacks.
        /// </summary>
        new IBackstageTabItemBuilder<T> TriggerVisibility(IObservable<bool> visiblityObservable);

        new IBackstageTabItemBuilder<T> WhenDisabled(Action disabledAction);

        new IBackstageTabItemBuilder<T> WhenEnabled(Action enabledAction);

        new IBackstageTabItemBuilder<T> WithCaption(string caption);

        new IBackstageTabItemBuilder<T> WithSortOrder(int sortOrder);

        new IBackstageTabItemBuilder<T> WithSortOrder(SortOrder sortOrder);

        /// <summary>
        /// Takes an IDataTemplateProvider and returns the backstage builder for chaining.
        /// </summary>
        new IBackstageTabItemBuilder<T> WithTemplate(IDataTemplateProvider uiTemplate);

        new IBackstageTabItemBuilder<T> WithKeyTip(string keyTip);
    }
}
