/*
 * Behavior trigger action that selects all text in its attached TextFieldBase editor and does
 * nothing while detached.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows.Controls;

namespace EvsaLix.UI
{
    public sealed class SelectAllTextAction : TriggerAction<EvsaLix.UI.Editors.TextFieldBase>
    {
        protected override void Invoke(object parameter)
        {
            this.AssociatedObject?.SelectAllText();
        }
    }
}
