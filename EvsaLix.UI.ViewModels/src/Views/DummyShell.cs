/*
 * Stands in for a window shell when the application runs headless: no window is ever shown, but
 * the shell's lifecycle events are still raised so that code waiting on them can carry on. The
 * constructor starts Show on the thread pool, which moves the shell through Displayed and Ready
 * and raises its events in a fixed order. Setting DataContext raises DataContextChanged. Close
 * lets Closing handlers cancel before Closed is raised. Window operations such as accelerators,
 * drop handlers and bringing to front do nothing, and Maximize and Minimize only raise an event.
 */
using EvsaLix.Diagnostics;
using EvsaLix.Extensions;
using System.Windows.Media;

namespace EvsaLix.UI.Views;

/// <summary>
/// Represents a dummy shell that implements the IShell interface.
/// </summary>
public class DummyShell : IShell
{
    private readonly IAppLogger _appLogger;
    private object? _dataContext;

    /// <summary>
    /// Represents a dummy shell that implements the IShell interface.
    /// </summary>
    public DummyShell(IAppLogger appLogger)
    {
        _appLogger = appLogger ?? throw new ArgumentNullException(nameof(appLogger));
        // Show runs on a thread-pool thread rather than the constructing one; its task is passed
        // to Forget instead of being awaited, so the constructor returns without waiting for the
        // lifecycle events.
        Task.Run(Show).Forget();
    }

    /// <inheritdoc />
    public object? DataContext
    {
        get => _dataContext;
        set
        {
            _dataContext = value;
            // The event is raised on every set, even when the new value equals the old one.
            DataContextChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <inheritdoc />
    public event EventHandler? DataContextChanged;

    /// <inheritdoc />
    public ShellState ShellState { get; private set; }

    /// <inheritdoc />
    public event EventHandler? BroughtToFront;

    /// <inheritdoc />
    public event EventHandler? ReadyForInput;
    /// <inheritdoc />
    public ImageSource? Icon { get; set; }
    /// <inheritdoc />
    public string Title { get; set; }
    /// <inheritdoc />
    public bool IsClosing { get; private set; }


    /// <inheritdoc />
    public void AddAccelerator(Accelerator accelerator)
    {
    }

    /// <inheritdoc />
    public void AddAttachment(IWindowAttachment attachment)
    {
        // The attachment receives this shell as its window, even though no real window exists.
        attachment.AttachToWindow(this);
    }

    /// <inheritdoc />
    public void AddDropHandler(IDropHandler dropHandler)
    {
    }

    /// <inheritdoc />
    public void Close()
    {
        // IsClosing is set before Closing is raised, so handlers already see the shell as closing.
        IsClosing = true;
        var args = new AsyncCancelEventArgs();
        Closing?.Invoke(this, args);
        try
        {
            // Blocks the calling thread until the work registered on the args by Closing handlers
            // has finished; any exception from that wait is swallowed, and only the Cancel flag
            // decides what happens next.
            AsyncHelper.RunSync(() => args.WaitForHandlers());
        }
#pragma warning disable CA1031
        catch
        {
        }
#pragma warning restore CA1031
        // If any handler set Cancel, closing is abandoned: IsClosing goes back to false and Closed
        // is not raised.
        if (args.Cancel)
        {
            IsClosing = false;
            return;
        }

        Closed?.Invoke(this, EventArgs.Empty);
    }

    /// <inheritdoc />
    public event AsyncCancelEventHandler? Closing;

    /// <inheritdoc />
    public event EventHandler? Closed;

    /// <inheritdoc />
    public void Maximize()
    {
        // Maximize and Minimize both only raise MinimizedStateChanged; IsMinimized and IsMaximized
        // are not changed by either.
        MinimizedStateChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <inheritdoc />
    public void Minimize()
    {
        MinimizedStateChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <inheritdoc />
    public event EventHandler? MinimizedStateChanged;

    /// <inheritdoc />
    public void Show()
    {
        // Order is Displayed state, ReadyForLoad, Ready state, ReadyForInput, then BroughtToFront,
        // so load handlers run before the shell reports Ready.
        _appLogger.Information("The application is headless, no window will be shown");
        ShellState = ShellState.Displayed;
        ReadyForLoad?.Invoke(this, EventArgs.Empty);
        ShellState = ShellState.Ready;
        ReadyForInput?.Invoke(this, EventArgs.Empty);
        BroughtToFront?.Invoke(this, EventArgs.Empty);
    }

    /// <inheritdoc />
    public event EventHandler? ReadyForLoad;

    /// <inheritdoc />
    public void SetTitle(string title)
    {
        Title = title;
    }
    /// <inheritdoc />
    public bool IsMinimized { get; }

    /// <inheritdoc />
    public bool IsMaximized { get; }

    /// <inheritdoc />
    public string? Caption { get; private set; }

    /// <inheritdoc />
    public void SetCaption(string? caption)
    {
        Caption = caption;
    }

    /// <inheritdoc />
    public void BringToFront()
    {
    }
}
