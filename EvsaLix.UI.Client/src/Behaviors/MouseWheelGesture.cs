using System.Windows.Input;
using System.Windows;

namespace EvsaLix.UI.Behaviors
{
    /// <summary>
    /// Provides support for binding a mouse wheel up manipulation.
    /// </summary>
    public class MouseWheelUp : MouseGesture
    {
        /// <summary>
        /// Creates a new MouseWheelUp instance.
        /// </summary>
        public MouseWheelUp()
            : base(MouseAction.WheelClick)
        {
        }

        /// <summary>
        /// Creates a new MouseWheelUp instance.
        /// </summary>
        /// <param name="modifiers">Set of key modifiers.</param>
        public MouseWheelUp(ModifierKeys modifiers)
            : base(MouseAction.WheelClick, modifiers)
        {
        }

        /// <summary>
        /// Defines the matching criteria between a mouse event and a mouse gesture.
        /// </summary>
        /// <param name="targetElement">Target element where the mouse event occurs.</param>
        /// <param name="inputEventArgs">Input event args produced by the event.</param>
        /// <returns>True if the gesture matches the inputs.</returns>
        public override bool Matches(object targetElement, InputEventArgs inputEventArgs)
        {
            // The base check matches wheel input against WheelClick and the modifiers; it carries
            // no direction, so the direction is tested below.
            if (!base.Matches(targetElement, inputEventArgs))
            {
                return false;
            }

            // Non-wheel input never matches, so the cast below cannot fail.
            if (!(inputEventArgs is MouseWheelEventArgs))
            {
                return false;
            }

            var mouseWheelEventArgs = (MouseWheelEventArgs)inputEventArgs;

            // Only a positive delta counts as up; a delta of zero matches neither this gesture nor
            // MouseWheelDown.
            return mouseWheelEventArgs.Delta > 0;
        }
    }

    /// <summary>
    /// Provides support for binding a mouse wheel down manipulation.
    /// </summary>
    public class MouseWheelDown : MouseGesture
    {
        /// <summary>
        /// Creates a new MouseWheelDown instance.
        /// </summary>
        public MouseWheelDown()
            : base(MouseAction.WheelClick)
        {
        }

        /// <summary>
        /// Creates a new MouseWheelDown instance.
        /// </summary>
        /// <param name="modifiers">Set of key modifiers.</param>
        public MouseWheelDown(ModifierKeys modifiers)
            : base(MouseAction.WheelClick, modifiers)
        {
        }

        /// <summary>
        /// Defines the matching criteria between a mouse event and a mouse gesture.
        /// </summary>
        /// <param name="targetElement">Target element where the mouse event occurs.</param>
        /// <param name="inputEventArgs">Input event args produced by the event..</param>
        /// <returns>True if the gesture matches the inputs.</returns>
        public override bool Matches(object targetElement, InputEventArgs inputEventArgs)
        {
            if (!base.Matches(targetElement, inputEventArgs))
            {
                return false;
            }

            if (!(inputEventArgs is MouseWheelEventArgs))
            {
                return false;
            }

            var mouseWheelEventArgs = (MouseWheelEventArgs)inputEventArgs;

            // Only a negative delta counts as down, so a single wheel event never matches both
            // MouseWheelUp and MouseWheelDown.
            return mouseWheelEventArgs.Delta < 0;
        }
    }
}
