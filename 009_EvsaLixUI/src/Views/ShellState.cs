using System.Windows;

namespace EvsaLix.UI.Views;

/// <summary>
/// Describes the state of a Shell
/// </summary>
public enum ShellState
{
    /// <summary>
    /// No State
    /// </summary>
    None,
    /// <summary>
    /// Initializing the UI
    /// </summary>
    Initializing,

    /// <summary>
    /// BuildUI, View Unresolved
    /// </summary>
    Building,

    /// <summary>
    /// UI built, View Resolved and Parented.
    /// </summary>
    Ready

}
