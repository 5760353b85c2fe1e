using System.Text;

namespace System.Diagnostics;

/// <summary>
/// Provides access to the console output of a process.
/// Will contain the text send from the executable process as standard output (stdout) and standard error (stderr).
/// </summary>
public sealed class ProcessOutput
{
    /// <summary>
    /// Both buffers grow for the whole run and are never cleared.
    /// </summary>
    private readonly StringBuilder _error;

    private readonly StringBuilder _output;

    /// <summary>
    /// Initializes a new instance of the <see cref="ProcessOutput" /> class.
    /// </summary>
    public ProcessOutput()
    {
        _output = new StringBuilder();
        _error = new StringBuilder();
    }

    /// <summary>
    /// Gets the text output sent to the standard output (stdout) pipe of a the executable process.
    /// </summary>
    public string StandardOutput => _output.ToString();

    /// <summary>
    /// Gets the sequence of text sent to the standard error (stderr) pipe of a the executable process.
    /// </summary>
    public string StandardError => _error.ToString();

    /// <summary>
    /// Event raised when the executable process prints a message to the standard output when running asynchronous.
    /// </summary>
    public event EventHandler<ProcessOutputEventArgs> StandardOutputReceived;

    /// <summary>
    /// Event raised when the executable process prints a message to the standard error output when running asynchronous.
    /// </summary>
    public event EventHandler<ProcessOutputEventArgs> StandardErrorReceived;

    /// <summary>
    /// Event raised when a process has exited.
    /// </summary>
    public event EventHandler<ProcessExitEventArgs> ProcessExited;

    internal void AddError(int processId, string error)
    {
        // Each line is appended with a line break, so "a" then "b" reads as two lines; a null end marker
        // appends nothing.
        if (error != null) _error.AppendLine(error);
        // Called on the process's reader thread, not the caller's.
        StandardErrorReceived?.Invoke(this, new ProcessOutputEventArgs(processId, error));
    }

    /// <summary>
    /// The parameter name says error, but this adds to standard output.
    /// </summary>
    internal void AddOutput(int processId, string error)
    {
        // Lines are joined one per line, as in AddError.
        if (error != null) _output.AppendLine(error);
        StandardOutputReceived?.Invoke(this, new ProcessOutputEventArgs(processId, error));
    }

    /// <summary>
    /// Fired from the Exited event, which may come before the last output lines.
    /// </summary>
    internal void NotifyOfProcessExit(int processId, int exitCode)
    {
        ProcessExited?.Invoke(this, new ProcessExitEventArgs(processId, exitCode));
    }
}

/// <summary>
/// Provides data for process output event
/// </summary>
public sealed class ProcessOutputEventArgs : EventArgs
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProcessOutputEventArgs"/> class.
    /// </summary>
    /// <param name="processId">The process id.</param>
    /// <param name="output">The process output.</param>
    public ProcessOutputEventArgs(int processId, string output)
    {
        // Output may be null for the end-of-stream notice.
        ProcessId = processId;
        Output = output;
    }

    /// <summary>
    /// An integer that identifies the process that the event is attached to.
    /// </summary>
    public int ProcessId { get; }

    /// <summary>
    /// A process' text message send by the standard output or standard error pipe.
    /// </summary>
    public string Output { get; }
}

/// <summary>
/// Provides data for the process exit event.
/// </summary>
public sealed class ProcessExitEventArgs : EventArgs
{
    public ProcessExitEventArgs(int processId, int exitCode)
    {
        ProcessId = processId;
        ExitCode = exitCode;
    }

    /// <summary>
    /// An integer that identifies the process that the event is attached to.
    /// </summary>
    public int ProcessId { get; }

    /// <summary>
    /// The exit code of the process.
    /// </summary>
    public int ExitCode { get; }
}
