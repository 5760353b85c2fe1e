using System.Windows.Input;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// A key binding that takes precedence over other key bindings defined for a specific key sequence outside of this 
    /// priority key binding.  Pe default, key bindings are executed in the order they appear defined for a given target
    /// element.  This key binding provides a execution priority.
    /// </summary>
    public class PriorityKeyBinding : KeyBinding
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PriorityKeyBinding" /> class.
        /// </summary>
        public PriorityKeyBinding()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PriorityKeyBinding" /> class.
        /// </summary>
        /// <param name="command">The command to execute when this key binding is invoked.</param>
        /// <param name="gesture">The key gesture required to cause this key binding to invoke the specified
        /// command.</param>
        public PriorityKeyBinding(ICommand command, KeyGesture gesture)
            : base(command, gesture)
        {
        }
    }
}
