/*
 * Declares a lightbox that carries a read-only list of action buttons, filled through three
 * AddAction overloads that step up from content only, to a callback, to a callback plus a bool
 * observable.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;

namespace EvsaLix.UI.UserInput
{
    public interface IActionLightbox : IContentLightbox
    {
        /// <summary>
        /// Exposes the buttons as IDialogButton, read-only to callers.
        /// </summary>
        IReadOnlyList<IDialogButton> Actions { get; }

        void AddAction(string content, bool isFocused = false, bool isDismissAction = false, IconDescriptor icon = null);

        void AddAction(
            string content,
            Action<IActionLightbox> action,
            bool isFocused = false,
            bool isDismissAction = false,
            IconDescriptor icon = null
        );

        /// <summary>
        /// Like the overload above, plus an IObservable&lt;bool&gt; passed as canExecuteObservable.
        /// </summary>
        void AddAction(
            string content,
            Action<IActionLightbox> action,
            IObservable<bool> canExecuteObservable,
            bool isFocused = false,
            bool isDismissAction = false,
            IconDescriptor icon = null
        );
    }
}
