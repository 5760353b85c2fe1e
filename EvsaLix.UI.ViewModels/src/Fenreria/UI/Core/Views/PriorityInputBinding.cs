/*
 * An InputBinding subtype whose only constructor passes the command and gesture to the base.
 */
using System.Windows.Input;

namespace Fenreria.UI.Core.Views
{
    public class PriorityInputBinding : InputBinding
    {
        public PriorityInputBinding(ICommand command, InputGesture gesture) : base(command, gesture)
        {
        }
    }
}
