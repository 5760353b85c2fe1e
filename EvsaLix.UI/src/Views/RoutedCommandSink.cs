using System;
using System.Windows;
using System.Windows.Input;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Defines a named routed command instance and a delegating command that can be used to set the command binding of a 
    /// visual control.
    /// <para>
    /// Prevents the need for the <see cref="ICommand.CanExecute"/> method on the delegating command to be invoked twice during 
    /// each application availability check.
    /// </para>
    /// </summary>
    public class RoutedCommandSink
    {
        /// <summary>Initializes a new instance of the <see cref="RoutedCommandSink"/> class.</summary>
        /// <param name="routedCommand">The core routed command instance from which the <see cref="Command"/>
        /// instance will be built.</param>
        /// <param name="sink">The command sink that will receive the command (originating from the <paramref name="routedCommand"/>)
        /// and delegate it to alternate application provided services.</param>
        /// <exception cref="ArgumentNullException"><paramref name="routedCommand"/> is <c>null</c>.
        /// <para>-- or --</para>
        /// <paramref name="sink"/> is <c>null</c>.</exception>
        public RoutedCommandSink(RoutedCommand routedCommand, ICommand sink)
        {
            // Both arguments are required so GetCommandBinding can always build a binding without
            // further checks.
            Command = routedCommand ?? throw new ArgumentNullException(nameof(routedCommand));
            Sink = sink ?? throw new ArgumentNullException(nameof(sink));
        }

        /// <summary>Gets the Routed Command.</summary>
        /// <value>The Routed Command.</value>
        public RoutedCommand Command { get; }

        /// <summary>Gets the Routed Command sink.</summary>
        /// <value>The sink.</value>
        public ICommand Sink { get; }

        /// <summary>
        /// A utility method that can be used to build a command binding from a <see cref="RoutedCommand"/> <c>source 
        /// command</c> and a delegating command.  The delegate command added as the handler for the source command binding
        /// executed event and the can execute event.  The delegation method is the <see cref="ICommand.Execute(object?)"/>
        /// and the <see cref="ICommand.CanExecute(object?)"/>, respectively.
        /// </summary>
        /// <param name="sourceCommand">The source command.</param>
        /// <param name="delegatingCommand">The delegating command.</param>
        /// <returns>CommandBinding.</returns>
        public static CommandBinding BuildCommandBinding(ICommand sourceCommand, ICommand delegatingCommand)
        {
            // The binding is attached for sourceCommand, and each Execute or CanExecute query on
            // it is forwarded to delegatingCommand.
            var cb = new CommandBinding(sourceCommand,
                (sender, args) =>
                {
                    // The goal here is to preserve the source of the command in all cases... to ensure data targets are properly identified during
                    // execution on the target command.
                    if (delegatingCommand is RoutedCommand cmd)
                        cmd.Execute(args.Parameter, args.OriginalSource as IInputElement);
                    else
                        delegatingCommand.Execute(args.Parameter);

                    // prevents bubble of command below the receiving control.
                    args.Handled = true;
                },
                (sender, args) =>
                {
                    // For routed commands the original source is passed as target so CanExecute is
                    // evaluated against the element that raised the query.
                    if (delegatingCommand is RoutedCommand cmd)
                        args.CanExecute = cmd.CanExecute(args.Parameter, args.OriginalSource as IInputElement);
                    else
                        args.CanExecute = delegatingCommand.CanExecute(args.Parameter);

                    // Handled only when executable, so a positive answer stops the query from
                    // reaching further bindings.
                    if (args.CanExecute)
                    {
                        args.Handled = true;
                    }
                    else
                    {
                        // A negative answer keeps routing so an outer binding for the same command
                        // can still enable it.
                        args.ContinueRouting = true;
                    }
                });

            return cb;
        }

        /// <summary>Gets the command binding defined based on the the <see cref="Command"/> and <see cref="Sink"/>.</summary>
        /// <returns>The <see cref="System.Windows.Input.CommandBinding"/> instance.</returns>
        public CommandBinding GetCommandBinding()
        {
            return BuildCommandBinding(Command, Sink);
        }
    }
}
