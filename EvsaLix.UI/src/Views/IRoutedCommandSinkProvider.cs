using System.Collections.Generic;

namespace EvsaLix.UI.Views;

/// <summary>
/// Provides access to a virtual layer between the actual Window and the ShellViewModel so we can use routed commands
/// instead of delegate commands when not having a GUI, while still retaining ui/viewmodel separation internally.
/// </summary>
public interface IRoutedCommandSinkProvider
{
    /// <summary>Gets the list of routed command sinks.</summary>
    IReadOnlyList<RoutedCommandSink> Sinks { get; }
}
