/*
 * Shows a message box by wrapping the text, caption, choices and icon in a MessageBoxLightbox and
 * sending it to the host at Critical priority. The synchronous Show blocks the calling thread
 * until the request completes, and the async overloads run the same path on a thread-pool thread.
 * The returned decision is the one the lightbox recorded, turned into Cancel when the box was
 * dismissed without a choice or when the token was cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvsaLix.UI.Requests;

namespace EvsaLix.UI.UserInput
{
    public class LightboxMessageBox : IMessageBox
    {
        private readonly string _host;

        public LightboxMessageBox(string host)
        {
            if (String.IsNullOrWhiteSpace(host))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(host));  
            }
            this._host = host;
        }
        
        #region IMessageBox 
        public MessageBoxDecision Show(string messageBoxText, string caption, MessageBoxChoices choices, MessageBoxIcon icon, MessageBoxDecision defaultDecision)
        {
            return ShowMessageBox(messageBoxText, caption, choices, icon, defaultDecision, CancellationToken.None);
        }

        public Task<MessageBoxDecision> ShowAsync(string messageBoxText, string caption, MessageBoxChoices choices, MessageBoxIcon icon, MessageBoxDecision defaultDecision)
        {
            return this.ShowAsync(messageBoxText, caption, choices, icon, defaultDecision, CancellationToken.None);
        }

        /// <summary>
        /// The token also goes to Task.Run, so a token that is already cancelled before the work
        /// starts yields a cancelled task and nothing is shown.
        /// </summary>
        public Task<MessageBoxDecision> ShowAsync(string messageBoxText, string caption, MessageBoxChoices choices, MessageBoxIcon icon, MessageBoxDecision defaultDecision, CancellationToken token)
        {
            return Task.Run(() =>
            {
                return this.ShowMessageBox(messageBoxText, caption, choices, icon, defaultDecision, token);
            }, token);
        }

        #endregion IMessageBox

        private MessageBoxDecision ShowMessageBox(string messageBoxText, string caption, MessageBoxChoices button, MessageBoxIcon icon, MessageBoxDecision defaultResult, CancellationToken cancellationToken)
        { 
            using (var messageBoxLightbox = new MessageBoxLightbox(button, icon, defaultResult) { Caption = caption } )
            {
                messageBoxLightbox.SetContent(messageBoxText);
                // Cancelling the token while the request waits dismisses the lightbox. The
                // registration is disposed first, which ends the callback before the lightbox
                // itself is disposed.
                using (cancellationToken.Register(lb => (lb as MessageBoxLightbox)?.Dismiss(), messageBoxLightbox))
                {
                    var request = new LightboxRequest(messageBoxLightbox, this._host, UserInputPriority.Critical);
                    request.Send();
                    request.Wait();
                    if (request.IsCancelled)
                    {
                        messageBoxLightbox.Dismiss();
                    }
                    // Result starts at the default decision and is replaced by the action the user
                    // chose. Example: OKCancel with default Unknown, dismissed without a click,
                    // still holds Unknown and becomes Cancel. A cancelled token turns any other
                    // result into Cancel.
                    var result = messageBoxLightbox.Result;
                    if (messageBoxLightbox.IsDismissed && result == MessageBoxDecision.Unknown)
                    {
                        // un-explained dismiss
                        result = MessageBoxDecision.Cancel;
                    }
                    else if (cancellationToken.IsCancellationRequested)
                    {
                        result = MessageBoxDecision.Cancel;
                    }
                    return result;
                }
            }
        }
    }
}
