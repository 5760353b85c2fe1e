using EvsaLix.UI.Views;
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using EvsaLix.Extensions;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels
{
    /// <summary>
    /// Wires up the appropriate activation and deactivation subscriptions based on whether
    /// or not the view model in question can be activated and whether or not the view model 
    /// can be seen (e.g. if the <see cref="IShell"/> instance is minimized or closed).
    /// </summary>
    public class ViewModelActivationConfigurer : IViewModelConfigurer
    {
        private readonly IObservable<bool> _closedObservable;
        private readonly IObservable<bool> _minimizedObservable;
        private readonly IShell _shell;

        public ViewModelActivationConfigurer(IShell shell)
        {
            _shell = shell ?? throw new ArgumentNullException(nameof(shell));

            // FromEventPattern subscribes to the shell's events only while something subscribes,
            // and unsubscribes again on disposal.
            var minimizedChangedObservable = Observable.FromEventPattern(h => _shell.MinimizedStateChanged += h,
                                                                         h => _shell.MinimizedStateChanged -= h);
            var closedChangedObservable = Observable.FromEventPattern(h => _shell.Closed += h,
                                                                      h => _shell.Closed -= h);

            // Emits only when the minimized state changes, so each use point adds
            // StartWith(_shell.IsMinimized) to obtain an initial value.
            _minimizedObservable = minimizedChangedObservable.Select(_ => _shell.IsMinimized);
            // Starts at false (open), and every Closed event maps to true.
            _closedObservable = closedChangedObservable.Select(_ => true).StartWith(false);
        }

        public void Configure(IViewModel viewModel)
        {
            // View models that are not IActivatable get no activation wiring.
            if (viewModel is IActivatable activatable)
            {
                WireUpActivation(viewModel, activatable);
            }
        }

        private void WireUpActivation(IViewModel viewModel, IActivatable activatable)
        {
            var activatableObservable = default(IObservable<bool>);

            // Visible-aware view models are activated only when the shell is open, not minimized
            // and the view model itself is visible. Others depend only on the shell state.
            if (activatable is IVisibleAware visibleAware)
            {
                activatableObservable = Observable.CombineLatest(_minimizedObservable.StartWith(_shell.IsMinimized),
                                                                 _closedObservable,
                                                                 visibleAware.VisibleChange,
                                                                 (closed, minimized, visible) => !closed && !minimized && visible);
            }
            else
            {
                activatableObservable = Observable.CombineLatest(_minimizedObservable.StartWith(_shell.IsMinimized),
                                                                 _closedObservable,
                                                                 (minimized, closed) => !minimized && !closed);
            }

            // The subscription is owned by the view model and ends when the view model is
            // disposed. Synchronize keeps the Scan steps serial when the inputs emit on different
            // threads.
            viewModel.AddDisposable(activatableObservable
                                        .ObserveOnTaskScheduler()
                                        .Synchronize()
                                        .Scan(new ActivatedDisposalHelper(null), (helper, isActivated) => isActivated ? new ActivatedDisposalHelper(activatable.Activator.Activate, helper)
                                                                                                              : new ActivatedDisposalHelper(helper))
                                        .SubscribeAsync(dh => dh.Activate()));
        }

        /// <summary>
        /// Holds one step: an optional activation to run and the previous step, whose activation
        /// it disposes afterwards.
        /// </summary>
        private sealed class ActivatedDisposalHelper
        {
            public ActivatedDisposalHelper(ActivatedDisposalHelper? previous)
            {
                _previous = previous;
            }

            public ActivatedDisposalHelper(Func<Task<IAsyncDisposable>> activate, ActivatedDisposalHelper previous)
            {
                _activate = activate ?? throw new ArgumentNullException(nameof(activate));
                _previous = previous;
            }

            public IAsyncDisposable Active { get; private set; }

            /// <summary>
            /// Activation runs first and its result is kept in Active, so the next step can dispose
            /// it. The earlier activation is disposed only after the new one has started. The
            /// previous step's Active is read here, not when this step is built: SubscribeAsync
            /// runs the steps one at a time, so the previous one has finished by now.
            /// </summary>
            public async Task Activate()
            {
                if (_activate != null)
                {
                    var activeDisposable = await _activate().ConfigureAwait(false);

                    Active = activeDisposable;
                }

                var deactivate = _previous?.Active;
                _previous = null;

                if (deactivate != null)
                {
                    await deactivate.DisposeAsync().ConfigureAwait(false);
                }
            }

            private readonly Func<Task<IAsyncDisposable>>? _activate;
            private ActivatedDisposalHelper? _previous;
        }
    }
}
