using System.Collections.Generic;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Defines a provider of routed command sinks.
    /// </summary>
    public class RoutedCommandSinkProvider : IRoutedCommandSinkProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RoutedCommandSinkProvider"/> class.
        /// </summary>
        /// <param name="sinks">The command sinks defined.</param>
        public RoutedCommandSinkProvider(params RoutedCommandSink[] sinks)
        {
            // The params array is kept without copying, so a caller passing an array keeps a live
            // reference; a null array is stored as null.
            Sinks = sinks;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RoutedCommandSinkProvider"/> class.
        /// </summary>
        /// <param name="sinks">The routed command sinks.</param>
        public RoutedCommandSinkProvider(IEnumerable<RoutedCommandSink> sinks)
        {
            // Copied into a new list, so later changes to the source sequence are not seen; a null
            // sequence throws.
            Sinks = new List<RoutedCommandSink>(sinks);
        }

        /// <summary>Gets a list of the command sinks.</summary>
        /// <value>The sinks.</value>
        public IReadOnlyList<RoutedCommandSink> Sinks
        {
            get;
        }
    }
}
