/*
 * Configures one backstage button view model through chained calls, each of which changes the
 * button or the owning backstage view model and returns the same builder. Subscriptions made by
 * the trigger and When methods are passed to DisposeWith(_button), handing their disposal to the
 * button, and disposing the builder disposes the button. The DisposeWith overloads work the other
 * way round: they hand the button itself to an outer owner to be disposed with it.
 */
using System;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.ViewModels.Backstage;
using ReactiveUI;
using System.Reactive.Linq;

namespace EvsaLix.UI.Views {
    internal sealed class BackstageButtonBuilder : IBackstageButtonBuilder, IAsyncDisposable {
        private readonly BackstageButtonItemViewModel _button;

        private readonly BackstageViewModel _backstageViewModel;

        public BackstageButtonBuilder(BackstageViewModel backstageViewModel, BackstageButtonItemViewModel button) {
            _backstageViewModel = backstageViewModel ?? throw new ArgumentNullException(nameof(backstageViewModel));
            _button = button ?? throw new ArgumentNullException(nameof(button));
        }

        public IBackstageButtonBuilder ConfigureButton(Action<IBackstageButtonItem> configurer) {
            if(configurer == null) {
                throw new ArgumentNullException(nameof(configurer));
            }

            configurer(_button);
            return this;
        }

        public IBackstageButtonBuilder DisposeWith(CompositeDisposable compositeDisposable) {
            if(compositeDisposable == null) {
                throw new ArgumentNullException(nameof(compositeDisposable));
            }

            // Disposing the composite then disposes the button.
            compositeDisposable.Add(_button);
            return this;
        }

        /// <summary>
        /// If the view model does not implement ICompositeDisposable, nothing is registered and the
        /// button is left for another owner to dispose.
        /// </summary>
        public IBackstageButtonBuilder DisposeWith(IViewModel viewModel) {
            if(viewModel == null) {
                throw new ArgumentNullException(nameof(viewModel));
            }

            (viewModel as ICompositeDisposable)?.AddDisposable(_button);
            return this;
        }

        public IBackstageButtonBuilder DisposeWith(DisposableBase disposableBase) {
            if(disposableBase == null) {
                throw new ArgumentNullException(nameof(disposableBase));
            }

            disposableBase.AddDisposable(_button);
            return this;
        }

        public IBackstageButtonBuilder TriggerEnabled(IObservable<bool> enabledObservable) {
            if(enabledObservable == null) {
                throw new ArgumentNullException(nameof(enabledObservable));
            }

            // The disposable returned by AddEnabledTrigger is registered on the button through
            // DisposeWith.
            _button.AddEnabledTrigger(enabledObservable).DisposeWith(_button);
            return this;
        }

        public IBackstageButtonBuilder TriggerVisibility(IObservable<bool> visibilityTrigger) {
            if(visibilityTrigger == null) {
                throw new ArgumentNullException(nameof(visibilityTrigger));
            }

            _button.AddVisibilityTrigger(visibilityTrigger).DisposeWith(_button);
            return this;
        }

        /// <summary>
        /// WhenAnyValue emits the current IsEnabled on subscription and then each change, so the
        /// action runs at once if the button is already enabled and again on each later switch to
        /// true.
        /// </summary>
        public IBackstageButtonBuilder WhenEnabled(Action enabledAction) {
            if(enabledAction == null) {
                throw new ArgumentNullException(nameof(enabledAction));
            }

            (from v in _button.WhenAnyValue(x => x.IsEnabled) where v select v).Subscribe(_ => enabledAction())
                                                                               .DisposeWith(_button);
            return this;
        }

        /// <summary>
        /// Mirror of WhenEnabled: fires at once if the button starts disabled and on each later
        /// switch to false.
        /// </summary>
        public IBackstageButtonBuilder WhenDisabled(Action disabledAction) {
            if(disabledAction == null) {
                throw new ArgumentNullException(nameof(disabledAction));
            }

            (from v in _button.WhenAnyValue(x => x.IsEnabled) where !v select v).Subscribe(_ => disabledAction())
                                                                                .DisposeWith(_button);
            return this;
        }

        public IBackstageButtonBuilder WithCaption(string caption) {
            _button.Caption = caption ?? throw new ArgumentNullException(nameof(caption));
            return this;
        }

        /// <summary>
        /// The int overload only wraps the value in SortOrder before assigning it.
        /// </summary>
        public IBackstageButtonBuilder WithSortOrder(int sortOrder) {
            _button.SortOrder = new SortOrder(sortOrder);
            return this;
        }

        public IBackstageButtonBuilder WithSortOrder(SortOrder sortOrder) {
            _button.SortOrder = sortOrder;
            return this;
        }

        public IBackstageButtonBuilder WithVector(IconDescriptor iconDescriptor) {
            _button.Icon = iconDescriptor ?? throw new ArgumentNullException(nameof(iconDescriptor));
            return this;
        }

        /// <summary>
        /// Unlike the other setters, a null key tip is accepted.
        /// </summary>
        public IBackstageButtonBuilder WithKeyTip(string keyTip) {
            _button.KeyTip = keyTip;
            return this;
        }

        public IBackstageButtonBuilder WithCommand(ICommand command) {
            _button.Command = command ?? throw new ArgumentNullException(nameof(command));
            return this;
        }

        public IBackstageButtonBuilder AppendSeparator() {
            // The separator copies the button's SortOrder at call time, so call this after
            // WithSortOrder for the separator to sort with the button; a later sort order change
            // is not copied.
            _backstageViewModel.GetOrAddItem(new BackstageSeparatorItemViewModel {SortOrder = _button.SortOrder});
            return this;
        }

        public IBackstageButtonBuilder TriggerBackstageVisibility(IObservable<bool> visibilityObservable) {
            if(visibilityObservable == null) {
                throw new ArgumentNullException(nameof(visibilityObservable));
            }

            // Each value pushed by the observable opens or closes the whole backstage, not just
            // this button; disposal of the subscription is handed to the button.
            visibilityObservable.Subscribe(visible => _backstageViewModel.IsOpen = visible).DisposeWith(_button);
            return this;
        }

        public ValueTask DisposeAsync() {
            // Only the button is disposed; the backstage view model is left alone.
            if(_button != null) {
                return _button.DisposeAsync();
            }

            return default;
        }
    }
}
