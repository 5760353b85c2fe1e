/*
 * Wraps an async action that switches a state on or off, exposing the state as IsToggled and a
 * ReactiveCommand that asks for the opposite state. All three factory overloads reduce the
 * caller's delegate to one form taking a parameter, a cancellation token and the target state, and
 * its returned bool becomes the new IsToggled. A one-slot semaphore lets only one switch run at a
 * time. A request that arrives while another holds it is dropped, not queued.
 */
using EvsaLix.Extensions;
using ReactiveUI;
using System;
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace EvsaLix.UI.ViewModels
{
    public sealed class Toggle<T> : DisposableBase, INotifyPropertyChanged
    {
        private readonly SemaphoreSlim _toggleLock;
        /// <summary>
        /// Common form of the toggler. The overload constructors fill in the arguments their
        /// delegate doesn't take by ignoring them.
        /// </summary>
        private readonly Func<T, CancellationToken, bool, Task<bool>> _toggler;
        private bool _isToggled;

        internal Toggle(Func<bool, Task<bool>> toggler, IObservable<bool>? canToggle = null, bool isToggled = false)
                   : this(canToggle, isToggled)
        {
            _toggler = (_, __, toggleState) => toggler(toggleState);
        }

        internal Toggle(Func<T, bool, Task<bool>> toggler, IObservable<bool>? canToggle = null, bool isToggled = false)
                   : this(canToggle, isToggled)
        {
            _toggler = (param, _, toggleState) => toggler(param, toggleState);
        }

        internal Toggle(Func<T, CancellationToken, bool, Task<bool>> toggler, IObservable<bool>? canToggle = null, bool isToggled = false)
                   : this(canToggle, isToggled)
        {
            _toggler = toggler;
        }

        private Toggle(IObservable<bool>? canToggle = null, bool isToggled = false)
        {
            _toggleLock = new SemaphoreSlim(1, 1).DisposeWith(this);
            // Each run targets the opposite of IsToggled as read at execution time. The command
            // yields false when another switch was in progress, else true.
            Command = ReactiveCommand.CreateFromTask<T, bool>(async (parameter, token) => await TryGoToToggleState(!IsToggled, parameter, token), canToggle).DisposeWith(this);

            IsToggled = isToggled;
        }

        public ReactiveCommand<T, bool> Command { get; }

        public bool IsToggled
        {
            get => _isToggled;
            private set
            {
                _isToggled = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Returns false only when the lock is busy. It returns true even when the toggler returned
        /// a state other than the one asked for, since the toggler's result is what gets stored as
        /// IsToggled.
        /// </summary>
        private async Task<bool> TryGoToToggleState(bool toggleState, T parameter = default, CancellationToken token = default)
        {
            // A zero timeout tries the lock without waiting, so overlapping requests fail at once.
            if (!await _toggleLock.WaitAsync(0, token).ConfigureAwait(false))
                return false;

            try
            {
                // No call is made when the state already matches. For example, asking for true
                // while IsToggled is true returns true without running the toggler.
                if (IsToggled != toggleState)
                    IsToggled = await _toggler(parameter, token, toggleState).ConfigureAwait(false);

                return true;
            }
            finally
            {
                _toggleLock.Release();
            }
        }

        public async Task GoToToggleState(bool toggled, T parameter = default, CancellationToken token = default)
        {
            await TryGoToToggleState(toggled, parameter, token).ConfigureAwait(false);
        }

        public void TrySetToggleState(bool toggled)
        {
            // Sets the state directly without calling the toggler, and does nothing while a switch
            // is running.
            if (!_toggleLock.Wait(0))
                return;

            try
            {
                IsToggled = toggled;
            }
            finally
            {
                _toggleLock.Release();
            }
        }

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public static class Toggle
    {
        public static Toggle<Unit> CreateFromTask(Func<bool, Task<bool>> toggler, IObservable<bool>? canToggle = null, bool isToggled = false)
        {
            return new Toggle<Unit>(toggler, canToggle, isToggled);
        }

        public static Toggle<T> CreateFromTask<T>(Func<T, bool, Task<bool>> toggler, IObservable<bool>? canToggle = null, bool isToggled = false)
        {
            return new Toggle<T>(toggler, canToggle, isToggled);
        }

        public static Toggle<T> CreateFromTask<T>(Func<T, CancellationToken, bool, Task<bool>> toggler, IObservable<bool>? canToggle = null, bool isToggled = false)
        {
            return new Toggle<T>(toggler, canToggle, isToggled);
        }
    }
}
