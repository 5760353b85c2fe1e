using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Behaviors
{
    /// <summary>
    /// Provides support for binding priority key bindings.
    /// </summary>
    public class PriorityKeyBindingBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Handler for OnAttached routed event.
        /// </summary>
        protected override void OnAttached()
        {
            // The tunneling preview event runs priority bindings before bubbling KeyDown handlers.
            // The weak manager keeps the element's event from holding the behavior alive.
            WeakEventManager<FrameworkElement, KeyEventArgs>.AddHandler(AssociatedObject, "PreviewKeyDown", OnPreviewKeyEvent);
            base.OnAttached();
        }

        /// <summary>
        /// Handler for 'PreviewKeyDown' routed event.
        /// </summary>
        /// <param name="sender">Event producer.</param>
        /// <param name="e">Arguments associated with the routed event.</param>
        private void OnPreviewKeyEvent(object sender, KeyEventArgs e)
        {
            if (sender is FrameworkElement frameworkElement)
            {
                // Handled takes the result, which stops further routing only when a priority
                // binding matched.
                e.Handled = HandlePriorityInput(frameworkElement, e);
            }
        }

        /// <summary>
        /// Determine if any priority input binding should be consumed.
        /// </summary>
        /// <param name="frameworkElement">Source of the input event.</param>
        /// <param name="args">InputEventArgs of event, currently only Key and Mouse type events supported.</param>
        /// <returns>True if a priority input binding matched the event.</returns>
        private bool HandlePriorityInput(FrameworkElement frameworkElement, InputEventArgs args)
        {
            // Only PriorityKeyBinding entries are searched, and the first match in collection
            // order wins. The gesture is matched with the behavior as target, not the element.
            var priorityInputBinding = frameworkElement.InputBindings
                .OfType<PriorityKeyBinding>()
                .FirstOrDefault(ib => ib.Gesture.Matches(this, args));

            if (priorityInputBinding != null)
            {
                if (priorityInputBinding?.Command.CanExecute(priorityInputBinding.CommandParameter) == true)
                {
                    priorityInputBinding?.Command.Execute(priorityInputBinding.CommandParameter);
                }
                // True is returned even when CanExecute is false, so a matched but disabled
                // shortcut still marks the key as handled.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handler for OnDetaching routed event.
        /// </summary>
        protected override void OnDetaching()
        {
            WeakEventManager<FrameworkElement, KeyEventArgs>.RemoveHandler(AssociatedObject, "PreviewKeyDown", OnPreviewKeyEvent);
            base.OnDetaching();
        }
    }
}
