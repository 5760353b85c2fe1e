using System;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Extension methods that provide simplified or utility operations for <see cref="IActionLightbox" />
    /// </summary>
    public static class ActionLightboxExtensions
    {
        /// <summary>
        /// Overload that accepts a <see cref="ReactiveUI.ReactiveCommand{TParam, TResult}"/> as an argument.
        /// </summary>
        /// <param name="actionLightbox"><seealso cref="EvsaLix.UI.UserInput.IActionLightbox"/></param>
        /// <param name="content"><seealso cref="EvsaLix.UI.UserInput.IDialogButton"/></param>
        /// <param name="command"><seealso cref="ReactiveUI.ReactiveCommand{TParam, TResult}"/></param>
        /// <param name="isFocused"><seealso cref="EvsaLix.UI.UserInput.IDialogButton"/></param>
        /// <param name="isDismissAction"><seealso cref="EvsaLix.UI.UserInput.IActionLightbox.AddAction(string, Action{IActionLightbox}, IObservable{bool}, bool, bool, IconDescriptor)"/></param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void AddAction<TParam, TResult>(this IActionLightbox actionLightbox, string content, ReactiveUI.ReactiveCommand<TParam, TResult> command,  bool isFocused = false, bool isDismissAction = false)
        {
            // Only the lightbox is checked here; a null command fails later, when the action is
            // invoked or CanExecute is read.
            if (actionLightbox is null)
            {
                throw new ArgumentNullException(nameof(actionLightbox));
            }
            // The command runs through ICommand.Execute with a null parameter, so TParam must
            // accept null. Its CanExecute stream drives the button's enabled state.
            actionLightbox.AddAction(content, _ => ((System.Windows.Input.ICommand)command).Execute(null), command.CanExecute, isFocused, isDismissAction);
        }

    }
}
