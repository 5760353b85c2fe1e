/*
 * View model for one lightbox button: a required ReactiveCommand plus display properties. Each
 * property setter raises change notifications through UpdateProperty. [JsonObject] has
 * Newtonsoft.Json serialize it as an object.
 */
using System;
using System.Reactive;
using System.Windows.Input;
using Newtonsoft.Json;
using EvsaLix.UI.ViewModels;
using ReactiveUI;
using EvsaLix.Diagnostics;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// A <c>ViewModel</c> that describes a button on <see cref="IActionLightbox"/>.
    /// </summary>
    [JsonObject]
    public sealed class DialogButton : ViewModelBase, IDialogButton
    {
        /// <summary>
        /// The setter is private, so the command given to the constructor cannot be swapped
        /// afterwards.
        /// </summary>
        public ReactiveCommand<Unit, Unit> Command
        {
            get => _command;
            private set => UpdateProperty(ref _command, value);
        }

        public object CommandParameter
        {
            get => _commandParameter;
            set => UpdateProperty(ref _commandParameter, value);
        }

        public string Content
        {
            get => _content;
            set => UpdateProperty(ref _content, value);
        }

        public bool IsFocused
        {
            get => _isFocused;
            set => UpdateProperty(ref _isFocused, value);
        }

        public object ToolTip
        {
            get => _toolTip;
            set => UpdateProperty(ref _toolTip, value);
        }

        /// <summary>
        /// ActionLightbox fills this from the insertion order, starting at 1.
        /// </summary>
        public int SortOrder
        {
            get => _sortOrder;
            set => UpdateProperty(ref _sortOrder, value);
        }

        public IconDescriptor Icon
        {
            get => _icon;
            set => UpdateProperty(ref _icon, value);
        }

        public DialogButton(ReactiveCommand<Unit, Unit> command)
        {
            // A button always has a command; passing null throws.
            Command = command ?? throw new ArgumentNullException(nameof(command));
        }

        #region Private Members
        private ReactiveCommand<Unit, Unit> _command;
        private object _commandParameter;
        private string _content;
        private IconDescriptor _icon;
        private bool _isFocused;
        private int _sortOrder;
        private object _toolTip;
        #endregion

        /// <summary>
        /// IDialogButton consumers get the same ReactiveCommand seen as an ICommand, which
        /// ReactiveCommand implements.
        /// </summary>
        ICommand IDialogButton.Command => Command;
    }
}
