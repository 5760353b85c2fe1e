/*
 * Keeps the list of buttons for a lightbox and turns each added action into a ReactiveCommand. The
 * command runs the callback on a thread-pool task. It is gated by a can-execute stream, which
 * defaults to always true. When the command's first execution completes, it closes or dismisses
 * the lightbox. Buttons are numbered by insertion order through SortOrder, and they are disposed
 * before the base lightbox.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using DynamicData.Binding;
using EvsaLix.Extensions;
using EvsaLix.UI.Requests;
using EvsaLix.UI.ViewModels;
using ReactiveUI;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// <seealso cref="EvsaLix.UI.UserInput.IActionLightbox"/>
    /// </summary>
    public class ActionLightbox : ContentLightbox, IActionLightbox
    {
        /// <summary>
        /// Returns the live collection that AddAction appends to, so a bound view also sees buttons
        /// added after it first reads the list.
        /// </summary>
        public IReadOnlyList<DialogButton> Actions
        {
            get => _actions;
        }

        /// <summary>
        /// Hands out the same collection typed as IDialogButton, which works because IReadOnlyList
        /// is covariant.
        /// </summary>
        IReadOnlyList<IDialogButton> IActionLightbox.Actions => _actions;

        /// <summary>
        /// <seealso cref="EvsaLix.UI.UserInput.IActionLightbox.AddAction(string, Action{IActionLightbox}, IObservable{bool}, bool, bool, IconDescriptor)"/>
        /// </summary>
        public void AddAction(string content, Action<IActionLightbox> action, IObservable<bool> canExecuteObservable, bool isFocused = false, bool isDismissAction = false, IconDescriptor icon = null)
        {
            _actions.Add(BuildButton(content, action, canExecuteObservable, isFocused, isDismissAction, icon));
        }

        /// <summary>
        /// <seealso cref="EvsaLix.UI.UserInput.IActionLightbox.AddAction(string, Action{IActionLightbox}, bool, bool, IconDescriptor)"/>
        /// </summary>
        public void AddAction(string content, Action<IActionLightbox> action, bool isFocused = false, bool isDismissAction = false, IconDescriptor icon = null)
        {
            _actions.Add(BuildButton(content, action, null, isFocused, isDismissAction, icon));
        }
        
        /// <summary>
        /// <seealso cref="EvsaLix.UI.UserInput.IActionLightbox.AddAction(string,bool,bool,IconDescriptor)"/>
        /// </summary>
        public void AddAction(string content, bool isFocused = false, bool isDismissAction = false, IconDescriptor icon = null)
        {
            // With no callback, the command does nothing of its own but still closes or dismisses
            // the lightbox when executed.
            _actions.Add(BuildButton(content, null, null, isFocused, isDismissAction, icon));
        }

        private DialogButton BuildButton(string content, Action<IActionLightbox> action = null, IObservable<bool> canExecuteObservable = null, bool isFocused = false, bool isDismissAction = false, IconDescriptor icon = null)
        {
            // A missing stream becomes a single true value, so the button is always enabled.
            if (canExecuteObservable == null) { canExecuteObservable = Observable.Return(true); }
            // action?.Invoke lets a null callback pass through. The command's cancellation token
            // is handed to Task.Run, and the can-execute stream goes through ObserveOnUIScheduler
            // before the command uses it.
            var command = ReactiveCommand.CreateFromTask(async _ => await Task.Run(() => action?.Invoke(this), _).ConfigureAwait(false), canExecuteObservable.ObserveOnUIScheduler());
            return BuildButton(content, command, isFocused, isDismissAction, icon);
        }


        /// <summary>
        /// Besides holding the buttons, its Count gives each new button its SortOrder.
        /// </summary>
        private readonly ObservableCollectionExtended<DialogButton> _actions = new ObservableCollectionExtended<DialogButton>();


#pragma warning disable AZU001

        /// <summary>
        /// Awaits each button's disposal in turn, which also ends the subscriptions tied to it with
        /// DisposeWith, then disposes the base.
        /// </summary>
        protected override async ValueTask DisposeAsync(bool disposing)
        {
            foreach (var button in _actions)
            {
                await button.DisposeAsync().ConfigureAwait(false);
            }
            await base.DisposeAsync(disposing).ConfigureAwait(false);
        }

        private DialogButton BuildButton(string content, ReactiveCommand<Unit, Unit> command, bool isFocused = false, bool isDismissAction = false, IconDescriptor icon = null)
        {
            var button = new DialogButton(command)
            {
                Content = content,
                IsFocused = isFocused,
                SortOrder = _actions.Count + 1,
                Icon = icon
            };
            // An empty subscription to ThrownExceptions keeps a failing action from reaching
            // ReactiveUI's default exception handler, and the error is dropped.
            command.ThrownExceptions.Subscribe().DisposeWith(button);
            // The command emits only when an execution finishes without error, so a throwing
            // action leaves the lightbox open. Take(1) makes only the first successful execution
            // close it, and the close runs on a separate fire-and-forget task.
            command.Take(1).Subscribe(_ => Task.Run(() =>
            {
                if (isDismissAction)
                {
                    Dismiss();
                }
                else
                {
                    Close();
                }
            }).Forget()).DisposeWith(button);

            return button;
        }

#pragma warning restore AZU001
    }
}
