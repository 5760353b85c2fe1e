/*
 * Declares a message box shown either blocking or as a task. Every call takes the text, caption,
 * choices, icon and a default decision.
 */
using System.Threading;
using System.Threading.Tasks;

namespace EvsaLix.UI.UserInput
{
    public interface IMessageBox
    {
        /// <summary>
        /// Returns the decision directly rather than in a Task, unlike the two ShowAsync overloads.
        /// </summary>
        MessageBoxDecision Show(
            string messageBoxText,
            string caption,
            MessageBoxChoices choices,
            MessageBoxIcon icon,
            MessageBoxDecision defaultDecision
        );

        Task<MessageBoxDecision> ShowAsync(
            string messageBoxText,
            string caption,
            MessageBoxChoices choices,
            MessageBoxIcon icon,
            MessageBoxDecision defaultDecision
        );

        /// <summary>
        /// Same inputs as the overload above, plus a CancellationToken.
        /// </summary>
        Task<MessageBoxDecision> ShowAsync(
            string messageBoxText,
            string caption,
            MessageBoxChoices choices,
            MessageBoxIcon icon,
            MessageBoxDecision defaultDecision,
            CancellationToken token
        );
    }
}
