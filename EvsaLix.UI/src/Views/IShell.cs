using System.Windows.Media;

namespace EvsaLix.UI.Views;

/// <summary>
/// Defines the Shell being used.
/// </summary>
public interface IShell : IDataContextHost, IWindowCaption
{
    /// <summary>
    /// The state of the Shell
    /// </summary>
    ShellState ShellState { get; }

    /// <summary>
    /// The window icon
    /// </summary>
    ImageSource? Icon { get; set; }

    /// <summary>
    /// Gets the window's title
    /// </summary>
    string? Title { get; }

    /// <summary>
    /// Gets whether or not the shell is closing
    /// </summary>
    bool IsClosing { get;  }

    /// <summary>
    /// Gets whether or not the shell is minimized
    /// </summary>
    bool IsMinimized { get; }

    /// <summary>
    /// Gets whether or not the shell is maximized
    /// </summary>
    bool IsMaximized { get; }

    /// <summary>
    /// Adds an accelerator
    /// </summary>
    void AddAccelerator(Accelerator accelerator);

    /// <summary>
    /// Adds a window attachment
    /// </summary>
    void AddAttachment(IWindowAttachment attachment);

    /// <summary>
    /// Adds a drop handler
    /// </summary>
    void AddDropHandler(IDropHandler dropHandler);

    /// <summary>
    /// Brings the shell to the front of everything
    /// </summary>
    void BringToFront();

    /// <summary>
    /// Event that signals the shell has been brought to the front
    /// </summary>
    event EventHandler BroughtToFront;

    /// <summary>
    /// Closes the shell
    /// </summary>
    void Close();

    /// <summary>
    /// Event that signals the shell has been closed
    /// </summary>
    event EventHandler Closed;

    /// <summary>
    /// Event that signals the shell is closing
    /// </summary>
    event AsyncCancelEventHandler Closing;

    /// <summary>
    /// Maximizes the shell
    /// </summary>
    void Maximize();

    /// <summary>
    /// Minimizes the Shell
    /// </summary>
    void Minimize();

    /// <summary>
    /// Event handler that occurs when the shell has been minimized
    /// </summary>
    event EventHandler MinimizedStateChanged;

    /// <summary>
    /// Event handler when the shell is ready for input.
    /// </summary>
    event EventHandler ReadyForInput;

    /// <summary>
    /// Event handler when the shell is ready for load.
    /// </summary>
    event EventHandler ReadyForLoad;

    /// <summary>
    /// Sets or Updates the title of the window
    /// </summary>
    void SetTitle(string title);

    /// <summary>
    /// Shows the window
    /// </summary>
    void Show();
}
