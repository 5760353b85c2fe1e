/*
 * Fluent builder for a backstage button. Each method returns the builder, so settings chain in one
 * expression. It covers the caption, command, icon, key tip and sort order, plus callbacks and
 * bool observables for enabled state and visibility.
 */
using System;
using System.Reactive.Disposables;
using System.Windows.Input;
using EvsaLix.UI.Ribbon.Backstage;

using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Templating;

namespace EvsaLix.UI.Views
{
    public interface IBackstageButtonBuilder
    {
        IBackstageButtonBuilder AppendSeparator();

        IBackstageButtonBuilder ConfigureButton(Action<IBackstageButtonItem> configurer);

        /// <summary>
        /// The three DisposeWith overloads take a CompositeDisposable, a DisposableBase or an
        /// IViewModel.
        /// </summary>
        IBackstageButtonBuilder DisposeWith(CompositeDisposable compositeDisposable);

        IBackstageButtonBuilder DisposeWith(DisposableBase disposableBase);

        IBackstageButtonBuilder DisposeWith(IViewModel viewModel);

        /// <summary>
        /// Takes an IObservable&lt;bool&gt;, like TriggerVisibility below, but under a separate
        /// name for the backstage.
        /// </summary>
        IBackstageButtonBuilder TriggerBackstageVisibility(IObservable<bool> visibilityObservable);

        IBackstageButtonBuilder TriggerEnabled(IObservable<bool> enabledObservable);

        IBackstageButtonBuilder TriggerVisibility(IObservable<bool> visibilityTrigger);

        /// <summary>
        /// WhenDisabled and WhenEnabled take plain Action callbacks, not observables.
        /// </summary>
        IBackstageButtonBuilder WhenDisabled(Action disabledAction);

        IBackstageButtonBuilder WhenEnabled(Action enabledAction);

        IBackstageButtonBuilder WithCaption(string caption);

        IBackstageButtonBuilder WithCommand(ICommand command);

        IBackstageButtonBuilder WithSortOrder(int sortOrder);

        /// <summary>
        /// Sort order can be given as a raw int or as a SortOrder value.
        /// </summary>
        IBackstageButtonBuilder WithSortOrder(SortOrder sortOrder);

        IBackstageButtonBuilder WithVector(IconDescriptor iconDescriptor);

        IBackstageButtonBuilder WithKeyTip(string keyTip);
    }
}
