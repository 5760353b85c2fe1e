/*
 * Shorter Show and ShowAsync overloads for IMessageBox, each forwarding to the full interface
 * method. Omitted arguments get fixed defaults: OK choices, no icon, a null caption when none is
 * given, and MessageBoxDecision.None as the decision argument. Token overloads pass the
 * CancellationToken through unchanged, and the others call the interface overload that takes none.
 * No overload adds checks or logic, so behaviour on null text, cancellation or threading is left
 * to the IMessageBox implementation.
 */
using System.Threading;
using System.Threading.Tasks;

namespace EvsaLix.UI.UserInput
{
    public static class MessageBoxExtensions
    {
        /// <summary>
        /// Supplies only the decision argument; the text, caption, choices and icon are the
        /// caller's.
        /// </summary>
        public static MessageBoxDecision Show(this IMessageBox messageBox, string messageBoxText, string caption, MessageBoxChoices choices, MessageBoxIcon icon)
        {
            return messageBox.Show(messageBoxText, caption, choices, icon, MessageBoxDecision.None);
        }

        public static MessageBoxDecision Show(this IMessageBox messageBox, string messageBoxText, string caption, MessageBoxChoices choices)
        {
            return messageBox.Show(messageBoxText, caption, choices, MessageBoxIcon.None, MessageBoxDecision.None);
        }

        /// <summary>
        /// With choices omitted, the box offers OK, which is also the default for every shorter
        /// overload below.
        /// </summary>
        public static MessageBoxDecision Show(this IMessageBox messageBox, string messageBoxText, string caption)
        {
            return messageBox.Show(messageBoxText, caption, MessageBoxChoices.OK, MessageBoxIcon.None, MessageBoxDecision.None);
        }

        /// <summary>
        /// The caption is passed as null, not empty, so the implementation decides what a missing
        /// caption shows.
        /// </summary>
        public static MessageBoxDecision Show(this IMessageBox messageBox, string messageBoxText)
        {
            return messageBox.Show(messageBoxText, null, MessageBoxChoices.OK, MessageBoxIcon.None, MessageBoxDecision.None);
        }


        /// <summary>
        /// Asynchronous counterpart of the first Show overload, with the same single default.
        /// </summary>
        public static Task<MessageBoxDecision> ShowAsync(
            this IMessageBox messageBox,
            string messageBoxText,
            string caption,
            MessageBoxChoices choices,
            MessageBoxIcon icon)
        {
            return messageBox.ShowAsync(messageBoxText, caption, choices, icon, MessageBoxDecision.None);
        }

        /// <summary>
        /// Uses the same defaults as the overload above and forwards the token to the interface
        /// method.
        /// </summary>
        public static Task<MessageBoxDecision> ShowAsync(
            this IMessageBox messageBox,
            string messageBoxText,
            string caption,
            MessageBoxChoices choices,
            MessageBoxIcon icon,
            CancellationToken token)
        {
            return messageBox.ShowAsync(messageBoxText, caption, choices, icon, MessageBoxDecision.None, token);
        }

        public static Task<MessageBoxDecision> ShowAsync(
            this IMessageBox messageBox,
            string messageBoxText,
            string caption,
            MessageBoxChoices choices)
        {
            return messageBox.ShowAsync(messageBoxText, caption, choices, MessageBoxIcon.None, MessageBoxDecision.None);
        }

        public static Task<MessageBoxDecision> ShowAsync(
            this IMessageBox messageBox,
            string messageBoxText,
            string caption,
            MessageBoxChoices choices,
            CancellationToken token)
        {
            return messageBox.ShowAsync(messageBoxText, caption, choices, MessageBoxIcon.None, MessageBoxDecision.None, token);
        }

        /// <summary>
        /// Caption-and-text form: OK choices, no icon, no token.
        /// </summary>
        public static Task<MessageBoxDecision> ShowAsync(
            this IMessageBox messageBox,
            string messageBoxText,
            string caption)
        {
            return messageBox.ShowAsync(messageBoxText, caption, MessageBoxChoices.OK, MessageBoxIcon.None, MessageBoxDecision.None);
        }

        public static Task<MessageBoxDecision> ShowAsync(
            this IMessageBox messageBox,
            string messageBoxText,
            string caption,
            CancellationToken token)
        {
            return messageBox.ShowAsync(messageBoxText, caption, MessageBoxChoices.OK, MessageBoxIcon.None, MessageBoxDecision.None, token);
        }

        /// <summary>
        /// Text-only form with a null caption, like the synchronous version.
        /// </summary>
        public static Task<MessageBoxDecision> ShowAsync(
            this IMessageBox messageBox,
            string messageBoxText)
        {
            return messageBox.ShowAsync(messageBoxText, null, MessageBoxChoices.OK, MessageBoxIcon.None, MessageBoxDecision.None);
        }

        /// <summary>
        /// Text-only form that forwards the token.
        /// </summary>
        public static Task<MessageBoxDecision> ShowAsync(
            this IMessageBox messageBox,
            string messageBoxText,
            CancellationToken token)
        {
            return messageBox.ShowAsync(messageBoxText, null, MessageBoxChoices.OK, MessageBoxIcon.None, MessageBoxDecision.None, token);
        }
    }
}
