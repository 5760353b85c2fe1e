using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Behaviors
{
    /// <summary>
    /// Provides support for binding priority mouse bindings.
    /// </summary>
    public class PriorityMouseBindingBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Handler for OnAttached routed event.
        /// </summary>
        protected override void OnAttached()
        {
            // One handler typed on MouseEventArgs serves every event below. Each event name added
            // here must also be removed in OnDetaching.
            WeakEventManager<FrameworkElement, MouseEventArgs>.AddHandler(AssociatedObject, "PreviewMouseDown", OnPreviewMouseEvent);
            WeakEventManager<FrameworkElement, MouseEventArgs>.AddHandler(AssociatedObject, "PreviewMouseLeftButtonDown", OnPreviewMouseEvent);
            WeakEventManager<FrameworkElement, MouseEventArgs>.AddHandler(AssociatedObject, "PreviewMouseLeftButtonUp", OnPreviewMouseEvent);
            WeakEventManager<FrameworkElement, MouseEventArgs>.AddHandler(AssociatedObject, "PreviewMouseRightButtonDown", OnPreviewMouseEvent);
            WeakEventManager<FrameworkElement, MouseEventArgs>.AddHandler(AssociatedObject, "PreviewMouseRightButtonUp", OnPreviewMouseEvent);
            WeakEventManager<FrameworkElement, MouseEventArgs>.AddHandler(AssociatedObject, "PreviewMouseUp", OnPreviewMouseEvent);
            // Wheel events arrive as MouseWheelEventArgs, the only input MouseWheelUp and
            // MouseWheelDown can match.
            WeakEventManager<FrameworkElement, MouseEventArgs>.AddHandler(AssociatedObject, "PreviewMouseWheel", OnPreviewMouseEvent);
            base.OnAttached();
        }

        /// <summary>
        /// Handler for any of the supported mouse events.  
        /// </summary>
        /// <param name="sender">Event producer.</param>
        /// <param name="e">Arguments associated with the routed event.</param>
        private void OnPreviewMouseEvent(object sender, MouseEventArgs e)
        {
            if (sender is FrameworkElement frameworkElement)
            {
                // Handled takes the result, so only a matched priority binding stops the mouse
                // event from routing on.
                e.Handled = HandlePriorityInput(frameworkElement, e);
            }
        }

        /// <summary>
        /// Determine if any priority input binding should be consumed.
        /// </summary>
        /// <param name="frameworkElement">Source of the input event.</param>
        /// <param name="args">InputEventArgs of event, currently only Key and Mouse type events supported.</param>
        /// <returns>True if a priority input binding matched the event.</returns>
        private bool HandlePriorityInput(FrameworkElement frameworkElement, MouseEventArgs args)
        {
            // Only PriorityMouseBinding entries are searched, and the first match in collection
            // order wins. The gesture is matched with the behavior as target, not the element.
            var priorityInputBinding = frameworkElement.InputBindings
                .OfType<PriorityMouseBinding>()
                .FirstOrDefault(ib => ib.Gesture.Matches(this, args));

            if (priorityInputBinding != null)
            {
                if (priorityInputBinding?.Command.CanExecute(priorityInputBinding.CommandParameter) == true)
                {
                    priorityInputBinding?.Command.Execute(priorityInputBinding.CommandParameter);
                }
                // True is returned even when CanExecute is false, so a matched but disabled
                // binding still consumes the mouse event.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handler for OnDetaching routed event.
        /// </summary>
        protected override void OnDetaching()
        {
            // This list must mirror the AddHandler calls in OnAttached; an event left out stays
            // subscribed after detach.
            WeakEventManager<FrameworkElement, MouseEventArgs>.RemoveHandler(AssociatedObject, "PreviewMouseDown", OnPreviewMouseEvent);
            WeakEventManager<FrameworkElement, MouseEventArgs>.RemoveHandler(AssociatedObject, "PreviewMouseLeftButtonDown", OnPreviewMouseEvent);
            WeakEventManager<FrameworkElement, MouseEventArgs>.RemoveHandler(AssociatedObject, "PreviewMouseLeftButtonUp", OnPreviewMouseEvent);
            WeakEventManager<FrameworkElement, MouseEventArgs>.RemoveHandler(AssociatedObject, "PreviewMouseRightButtonDown", OnPreviewMouseEvent);
            WeakEventManager<FrameworkElement, MouseEventArgs>.RemoveHandler(AssociatedObject, "PreviewMouseRightButtonUp", OnPreviewMouseEvent);
            WeakEventManager<FrameworkElement, MouseEventArgs>.RemoveHandler(AssociatedObject, "PreviewMouseUp", OnPreviewMouseEvent);
            WeakEventManager<FrameworkElement, MouseEventArgs>.RemoveHandler(AssociatedObject, "PreviewMouseWheel", OnPreviewMouseEvent);
            base.OnDetaching();
        }
    }
}
