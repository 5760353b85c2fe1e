/*
 * Describes a snackbar message whose text is required and which may carry an action with its
 * label. The two factories keep Action and ActionContent either both null or both set.
 */
using System;

namespace EvsaLix.UI.UserInput
{
    public sealed class SnackbarMessage
    {
        public string Message { get; }
        public Action? Action { get; }
        public string? ActionContent { get; }

        private SnackbarMessage(string message, Action? action = null, string? actionContent = null)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(message));
            }


            Message = message;
            Action = action;
            ActionContent = actionContent;
        }

        public static SnackbarMessage Create(string message)
        {
            return new SnackbarMessage(message);
        }

        public static SnackbarMessage Create(string message, Action action, string actionContent)
        {
            // The action and label are checked before the message, so a blank message with a null
            // action reports the action. A blank label throws ArgumentNullException rather than
            // ArgumentException.
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            if (string.IsNullOrWhiteSpace(actionContent))
            {
                throw new ArgumentNullException(nameof(actionContent));
            }

            return new SnackbarMessage(message, action, actionContent);
        }
    }
}
