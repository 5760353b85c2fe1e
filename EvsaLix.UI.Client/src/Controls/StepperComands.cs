/*
 * Declares the two routed commands, Continue and Cancel, that Stepper binds at class level for
 * every instance.
 */
using System.Windows;
using System.Windows.Input;

namespace EvsaLix.UI.Controls
{
    public static class StepperComands
    {
        public static readonly RoutedCommand Continue = new("ContinueStepping", typeof(StepperComands));

        public static readonly RoutedCommand Cancel = new("CancelStepping", typeof(StepperComands));
    }
}
