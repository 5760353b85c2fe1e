/*
 * Backstage form of the view group builder. Its methods return the builder for chaining, and it
 * redeclares the inherited enable, visibility, caption, sort order and template methods with new
 * so they keep the backstage type.
 */
using System;
using System.Reactive;

using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.Templating;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Because T is declared out, a builder for a derived view model can be used where a builder
    /// for its base type is expected.
    /// </summary>
    public interface IBackstageViewGroupBuilder<out T> : IViewGroupBuilder<T> where T : class, IViewModel
    {
        /// <summary>
        /// ConfigureContent passes a T to its callback, and ConfigureGroup passes an
        /// IViewGroup&lt;T&gt;.
        /// </summary>
        IBackstageViewGroupBuilder<T> ConfigureContent(Action<T> contentAction);
        IBackstageViewGroupBuilder<T> ConfigureGroup(Action<IViewGroup<T>> groupAction);
        /// <summary>
        /// Hide and show triggers take IObservable&lt;Unit&gt;, signals without a value.
        /// </summary>
        IBackstageViewGroupBuilder<T> TriggerHideBackstage(IObservable<Unit> triggerObservable);
        IBackstageViewGroupBuilder<T> TriggerShowBackstage(IObservable<Unit> triggerObservable);
        new IBackstageViewGroupBuilder<T> TriggerEnabled(IObservable<bool> enabledObservable);
        new IBackstageViewGroupBuilder<T> TriggerVisibility(IObservable<bool> visibilityObservable);



        new IBackstageViewGroupBuilder<T> WhenDisabled(Action disabledAction);
        new IBackstageViewGroupBuilder<T> WhenEnabled(Action enabledAction);
        /// <summary>
        /// WhenHidden and WhenShown take plain Action callbacks, whereas the triggers above take
        /// observables.
        /// </summary>
        new IBackstageViewGroupBuilder<T> WhenHidden(Action hiddenAction);
        new IBackstageViewGroupBuilder<T> WhenShown(Action shownAction);
        new IBackstageViewGroupBuilder<T> WithCaption(string caption);
        new IBackstageViewGroupBuilder<T> WithSortOrder(int sortOrder);
        new IBackstageViewGroupBuilder<T> WithSortOrder(SortOrder sortOrder);
        /// <summary>
        /// Takes the IDataTemplateProvider under the parameter name templateScope.
        /// </summary>
        new IBackstageViewGroupBuilder<T> WithTemplate(IDataTemplateProvider templateScope);
    }
}
