namespace EvsaLix.UI.Views
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// Defines the <see cref="Accelerator" />.
    /// </summary>
    public sealed class Accelerator
    {
        /// <summary>
        /// Only affects the binding built from the explicit key gesture, never the command's own
        /// gestures.
        /// </summary>
        private readonly bool _isPriorityGesture;

        /// <summary>
        /// Initializes a new instance of the <see cref="Accelerator"/> class.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="keyGesture">The key gesture.</param>
        /// <param name="isPriorityGesture">if set to <c>true</c> [is priority gesture].</param>
        public Accelerator(ICommand command, string keyGesture = null, bool isPriorityGesture = false)
        {
            // Blank strings yield null, meaning no explicit gesture.
            this.KeyGesture = ConvertKeyGestureString(keyGesture);
            // Exactly one of Command and RoutedCommandSink is set and the other stays null; the
            // methods below branch on the sink.
            this.Command = command ?? throw new ArgumentNullException(nameof(command));
            this._isPriorityGesture = isPriorityGesture;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Accelerator"/> class.
        /// </summary>
        /// <param name="routedCommandSink">The routed command sink.</param>
        /// <param name="keyGesture">The key gesture.</param>
        /// <param name="isPriorityGesture">if set to <c>true</c> [is priority gesture].</param>
        public Accelerator(RoutedCommandSink routedCommandSink, string keyGesture = null, bool isPriorityGesture = false)
        {
            this.KeyGesture = ConvertKeyGestureString(keyGesture);
            this.RoutedCommandSink = routedCommandSink ?? throw new ArgumentNullException(nameof(routedCommandSink));
            this._isPriorityGesture = isPriorityGesture;
        }

        /// <summary>
        /// Gets the <see cref="RoutedCommandSink" />.
        /// </summary>
        public RoutedCommandSink RoutedCommandSink { get; }

        /// <summary>
        /// Gets the <see cref="ICommand" />.
        /// </summary>
        public ICommand Command { get; }

        /// <summary>
        /// Gets the <see cref="KeyGesture" />.
        /// </summary>
        public KeyGesture KeyGesture { get; }

        /// <summary>
        /// Gets the command binding.
        /// </summary>
        /// <returns>The command binding.</returns>
        public CommandBinding GetCommandBinding()
        {
            // Without a sink, the plain command is passed as both arguments.
            return this.RoutedCommandSink != null
                ? this.RoutedCommandSink.GetCommandBinding()
                : RoutedCommandSink.BuildCommandBinding(this.Command, this.Command);
        }

        /// <summary>
        /// Gets the input bindings.
        /// </summary>
        /// <returns>The input bindings.</returns>
        public InputBindingCollection GetInputBindings()
        {
            var returnValue = new InputBindingCollection();
            // Example: a sink with gesture "Ctrl+S" and one gesture on its command yields two
            // bindings, the explicit one first.
            if (this.RoutedCommandSink != null)
            {
                if (this.KeyGesture != null)
                {
                    returnValue.Add(this.GetInputBinding(
                         this.RoutedCommandSink.Command,
                         this.KeyGesture));
                }

                // Add all other gestures in the command as input binding.
                foreach (var inputGesture in this.RoutedCommandSink.Command.InputGestures)
                {
                    // Always a plain binding, whatever the priority setting.
                    returnValue.Add(new InputBinding(this.RoutedCommandSink.Command, (InputGesture)inputGesture));
                }
            }
            else if (this.KeyGesture != null)
            {
                returnValue.Add(this.GetInputBinding(
                         this.Command,
                         this.KeyGesture));
            }

            // Empty when there is neither a sink nor a gesture.
            return returnValue;
        }

        private static KeyGesture ConvertKeyGestureString(string keyGesture)
        {
            // Null, empty and whitespace all mean no gesture.
            if (string.IsNullOrWhiteSpace(keyGesture))
            {
                return null;
            }

            var gestureConverter = new KeyGestureConverter();
            // An unparseable string makes the converter throw, so a bad gesture fails at
            // construction.
            var returnValue = (KeyGesture)gestureConverter.ConvertFromInvariantString(keyGesture);

            return keyGesture == null ? throw new InvalidOperationException("The key gesture is invalid.") : returnValue;
        }

        private InputBinding GetInputBinding(ICommand command, KeyGesture keyGesture)
        {
            // Priority is chosen per accelerator, not per gesture.
            return this._isPriorityGesture
                ? new PriorityKeyBinding(command, keyGesture)
                : new InputBinding(command, keyGesture);
        }
    }
}
