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
    Ready,

    /// <summary>
    /// No window is there any more.
    /// </summary>
    Closed,

    // Names the shells give the same states: ReadyForLoad is raised in Building, ReadyForInput
    // in Ready.
    Uninitialized = None,
    Constructed = Initializing,
    Loading = Building,
    Displayed = Building,
    ReadyForLoad = Building,
    Loaded = Ready,
    ReadyForInput = Ready
}
