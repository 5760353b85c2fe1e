using System.Windows.Input;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// One button shown in a dialog or lightbox.
    /// </summary>
    public interface IDialogButton
    {
        ICommand Command { get; }

        /// <summary>
        /// Gets or sets a user defined parameter to be passed as a param to the callback
        /// </summary>
        object CommandParameter { get; set; }

        string Content { get; set; }

        IconDescriptor Icon { get; set; }

        bool IsFocused { get; set; }

        /// <summary>
        /// Buttons are ordered by this value.
        /// </summary>
        int SortOrder { get; set; }

        object ToolTip { get; set; }
    }
}
