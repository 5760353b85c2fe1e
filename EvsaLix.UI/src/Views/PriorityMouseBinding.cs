using System.Windows.Input;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// A mouse binding that takes precedence over other mouse bindings defined for a specific gesture sequence 
    /// outside of this priority mouse binding.  Pe default, key bindings are executed in the order they appear defined for a given target
    /// element.  This key binding provides a execution priority.
    /// </summary>
    public class PriorityMouseBinding : MouseBinding
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PriorityMouseBinding" /> class.
        /// </summary>
        public PriorityMouseBinding()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PriorityMouseBinding" /> class.
        /// </summary>
        /// <param name="command">The command to execute when this mouse binding is invoked.</param>
        /// <param name="gesture">The mouse gesture required to cause this mouse binding to invoke the specified
        /// command.</param>
        public PriorityMouseBinding(ICommand command, MouseGesture gesture)
            : base(command, gesture)
        {
        }
    }
}
