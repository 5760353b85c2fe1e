/*
 * Turns a set of choices into the buttons of an action lightbox; each button writes its
 * MessageBoxDecision to Result when invoked. Because Result starts at the default decision, it
 * keeps that value until a button runs.
 */
using System.Linq;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.UserInput
{
    public class MessageBoxLightbox : ActionLightbox
    {
        public MessageBoxLightbox(MessageBoxChoices choices, MessageBoxIcon icon, MessageBoxDecision defaultDecision)
        {
            this.Icon = icon;
            this.Result = defaultDecision;
            this.AddActions(choices, defaultDecision);
        }

        public MessageBoxIcon Icon { get; }
        public MessageBoxDecision Result { get; private set; }

        /// <summary>
        /// The button whose decision equals defaultResult gets true as the third AddAction
        /// argument. No and Cancel are added as dismiss actions, while OK and Yes are not. A
        /// choices value outside the four cases adds no buttons.
        /// </summary>
        private void AddActions(MessageBoxChoices choices, MessageBoxDecision defaultResult)
        {
            switch (choices)
            {
                case MessageBoxChoices.OK:
                    this.AddAction(SPResource.OK, _ => this.Result = MessageBoxDecision.OK, defaultResult == MessageBoxDecision.OK);
                    break;
                case MessageBoxChoices.OKCancel:
                    this.AddAction(SPResource.OK, _ => this.Result = MessageBoxDecision.OK, defaultResult == MessageBoxDecision.OK);
                    this.AddAction(SPResource.Cancel, _ => this.Result = MessageBoxDecision.Cancel, defaultResult == MessageBoxDecision.Cancel, isDismissAction: true);
                    break;
                case MessageBoxChoices.YesNoCancel:
                    this.AddAction(SPResource.Yes, _ => this.Result = MessageBoxDecision.Yes, defaultResult == MessageBoxDecision.Yes);
                    this.AddAction(SPResource.No, _ => this.Result = MessageBoxDecision.No, defaultResult == MessageBoxDecision.No, isDismissAction: true);
                    this.AddAction(SPResource.Cancel, _ => this.Result = MessageBoxDecision.Cancel, defaultResult == MessageBoxDecision.Cancel, isDismissAction: true);
                    break;
                case MessageBoxChoices.YesNo:
                    this.AddAction(SPResource.Yes, _ => this.Result = MessageBoxDecision.Yes, defaultResult == MessageBoxDecision.Yes);
                    this.AddAction(SPResource.No, _ => this.Result = MessageBoxDecision.No, defaultResult == MessageBoxDecision.No, isDismissAction: true);
                    break;
            }
            // Set focused
            if (!this.Actions.Any(b => b.IsFocused) && this.Actions.Count > 0 && defaultResult != MessageBoxDecision.Unknown)
            {
                this.Actions[0].IsFocused = true;
            }
        }      
    }
}
