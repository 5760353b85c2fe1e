using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace System.Diagnostics;

/// <summary>
/// Represents an executable program.
/// </summary>
public sealed class ExecutableProcess : IEquatable<ExecutableProcess>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ExecutableProcess" /> class.
    /// </summary>
    /// <param name="applicationName">Name of the application.</param>
    /// <exception cref="System.ArgumentException">When the Application Name is null or whitespace.</exception>
    public ExecutableProcess(string applicationName)
    {
        // A blank name is rejected before any path object is built.
        if (string.IsNullOrWhiteSpace(applicationName))
        {
            throw new ArgumentException("Value cannot be null or whitespace.", nameof(applicationName));
        }

        // The name is kept as given; it is used as the FileName to start and for name lookups.
        ApplicationName = applicationName;
        // Equality and hashing go through this path, not the raw name.
        FullPath = new FilePath(applicationName);
    }

    /// <summary>
    /// Gets the full path to the application.
    /// </summary>
    /// <value>The full path.</value>
    public FilePath FullPath { get; }

    /// <summary>
    /// Gets the name of the application.
    /// </summary>
    /// <value>The name of the application.</value>
    public string ApplicationName { get; }

    /// <summary>
    /// Determines whether the specified <see cref="ExecutableProcess" />, is equal to this instance.
    /// </summary>
    /// <param name="other">The <see cref="ExecutableProcess" /> to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="ExecutableProcess" /> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public bool Equals(ExecutableProcess other)
    {
        // Two instances are equal when their paths are equal, whatever name text was passed in.
        return other != null && EqualityComparer<FilePath>.Default.Equals(FullPath, other.FullPath);
    }

    /// <summary>
    /// Determines whether the specified <see cref="object" />, is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
        // Any object that is not an ExecutableProcess, including null, compares as not equal.
        return Equals(obj as ExecutableProcess);
    }

    /// <summary>
    /// Executes this instance with the specified argument builder
    /// </summary>
    /// <param name="argumentBuilder">The argument builder.</param>
    /// <param name="processOutput">The process output.</param>
    /// <param name="timeout">The timeout.</param>
    /// <returns>The exit code of the process, or -1 when the process timed out.</returns>
    public int Execute(Action<ProcessArgumentBuilder> argumentBuilder = null, ProcessOutput processOutput = null, TimeSpan? timeout = null)
    {
        // A null builder delegate leaves the arguments empty.
        var arguments = new ProcessArgumentBuilder();
        argumentBuilder?.Invoke(arguments);

        // Disposing releases the handle even when the process was killed on timeout.
        using (Process process = CreateProcess(arguments, processOutput))
        {
            // Passes kill-on-timeout as true, so a timed-out child is killed and -1 is returned.
            process.Run(out var exitCode, true, timeout);
            return exitCode;
        }
    }

    /// <summary>
    /// Executes this instance with the specified argument builder
    /// </summary>
    /// <param name="argumentBuilder">The argument builder.</param>
    /// <param name="processOutput">The process output.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The exit code of the process.</returns>
    public async Task<int> ExecuteAsync(Action<ProcessArgumentBuilder> argumentBuilder = null, ProcessOutput processOutput = null, CancellationToken? cancellationToken = null)
    {
        // A null builder delegate leaves the arguments empty.
        var arguments = new ProcessArgumentBuilder();
        argumentBuilder?.Invoke(arguments);

        // The process is disposed only after the await completes.
        using (Process process = CreateProcess(arguments, processOutput))
        {
            // Passes kill-on-cancel as true, so cancelling kills the child rather than only ending
            // the wait.
            return await process.RunAsync(true, cancellationToken).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Executes the specified argument builder.
    /// </summary>
    /// <param name="argumentBuilder">The argument builder.</param>
    /// <param name="timeout">The timeout.</param>
    /// <returns>The exit code of the process, or -1 when the process timed out.</returns>
    public int ExecuteElevated(Action<ProcessArgumentBuilder> argumentBuilder = null, TimeSpan? timeout = null)
    {
        // A null builder delegate leaves the arguments empty.
        var arguments = new ProcessArgumentBuilder();
        argumentBuilder?.Invoke(arguments);

        // Elevated runs capture no output, since the shell starts them.
        using (Process process = CreateElevatedProcess(arguments))
        {
            // Kill-on-timeout is true here as well.
            process.Run(out var exitCode, true, timeout);
            return exitCode;
        }
    }

    /// <summary>
    /// Executes this instance with the specified argument builder
    /// </summary>
    /// <param name="argumentBuilder">The argument builder.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The exit code of the process.</returns>
    public async Task<int> ExecuteElevatedAsync(Action<ProcessArgumentBuilder> argumentBuilder = null, CancellationToken? cancellationToken = null)
    {
        // A null builder delegate leaves the arguments empty.
        var arguments = new ProcessArgumentBuilder();
        argumentBuilder?.Invoke(arguments);

        // An elevated process is awaited by polling inside RunAsync.
        using (Process process = CreateElevatedProcess(arguments))
        {
            // Kill-on-cancel is true, as in ExecuteAsync.
            return await process.RunAsync(true, cancellationToken).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Gets the hash code.
    /// </summary>
    /// <returns>The hash code of the executable path.</returns>
    public override int GetHashCode() => HashCode.Combine(FullPath);

    /// <summary>
    /// Gets any running instances of this process.
    /// </summary>
    /// <returns>A reference to zero or more instances of the process that is running.</returns>
    public IReadOnlyList<Process> GetRunning()
    {
        // Looks up by file name without folder or extension, so "C:\x\tool.exe" matches every
        // running "tool" wherever it lives.
        return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(ApplicationName));
    }

    /// <summary>
    /// Goes through the default comparer, so two nulls are equal and one null is not.
    /// </summary>
    public static bool operator ==(ExecutableProcess left, ExecutableProcess right) => EqualityComparer<ExecutableProcess>.Default.Equals(left, right);

    public static bool operator !=(ExecutableProcess left, ExecutableProcess right) => !(left == right);

    /// <summary>
    /// Starts the executable with the specified argument builder.
    /// </summary>
    /// <param name="argumentBuilder">The argument builder.</param>
    /// <param name="processOutput">A delegate to process the console output (stdout).</param>
    /// <returns>A process object representing the running executable.</returns>
    public Process Start(Action<ProcessArgumentBuilder> argumentBuilder = null, ProcessOutput processOutput = null)
    {
        // A null builder delegate leaves the arguments empty.
        var arguments = new ProcessArgumentBuilder();
        argumentBuilder?.Invoke(arguments);

        // The caller owns the returned process and must dispose it.
        Process process = CreateProcess(arguments, processOutput);
        // Startup begins reading output, so the capture handlers fire as soon as lines arrive.
        process.Startup();

        return process;
    }

    /// <summary>
    /// The caller owns the returned process.
    /// </summary>
    public Process StartElevated(Action<ProcessArgumentBuilder> argumentBuilder = null)
    {
        var arguments = new ProcessArgumentBuilder();
        argumentBuilder?.Invoke(arguments);

        Process process = CreateElevatedProcess(arguments);
        process.Startup();

        return process;
    }

    /// <summary>
    /// The shell must start the process for the runas verb, so redirection is not set up here.
    /// </summary>
    private Process CreateElevatedProcess(ProcessArgumentBuilder argumentBuilder = null)
    {
        // With no output object the base settings add no redirection.
        Process process = CreateProcess(argumentBuilder);
        process.StartInfo.UseShellExecute = true;
        // The verb is later checked case-insensitively by RunAsync to choose polling.
        process.StartInfo.Verb = "runas";

        // A null builder falls back to showing the window.
        var showWindow = argumentBuilder?.ShowWindow ?? true;
        process.StartInfo.CreateNoWindow = !showWindow;
        process.StartInfo.WindowStyle = showWindow ? ProcessWindowStyle.Normal : ProcessWindowStyle.Hidden;
        // Sets the working folder again, matching the base process; empty means the current
        // folder.
        process.StartInfo.WorkingDirectory = argumentBuilder?.WorkingDirectory?.FullPath ?? string.Empty;

        return process;
    }

    private Process CreateProcess(ProcessArgumentBuilder argumentBuilder = null, ProcessOutput processOutput = null)
    {
        // A null builder gives empty arguments and working folder here.
        var process = new Process
        {
            StartInfo =
            {
                FileName = ApplicationName,
                Arguments = argumentBuilder?.GetArguments() ?? string.Empty,
                WorkingDirectory = argumentBuilder?.WorkingDirectory?.FullPath ?? string.Empty
            }
        };

        // A null builder falls back to showing the window.
        var showWindow = argumentBuilder?.ShowWindow ?? true;
        process.StartInfo.CreateNoWindow = !showWindow;
        // Unlike the lines above, this dereferences the builder without a null check.
        process.StartInfo.UseShellExecute = argumentBuilder.UseShellExecute;
        process.StartInfo.WindowStyle = showWindow ? ProcessWindowStyle.Normal : ProcessWindowStyle.Hidden;

        // Needed for Exited to fire at all.
        process.EnableRaisingEvents = true;
        // The exit notice is sent only when an output object was given.
        process.Exited += (sender, args) => processOutput?.NotifyOfProcessExit(process.Id, process.ExitCode);

        // Redirection is set only when someone will read the text; otherwise the pipes would fill
        // unread.
        if (processOutput != null)
        {
            process.StartInfo.RedirectStandardOutput = true;
            // Data is null once at end of stream; that null is passed on too.
            process.OutputDataReceived += (sender, args) => processOutput.AddOutput(process.Id, args.Data);
        }

        if (processOutput != null)
        {
            process.StartInfo.RedirectStandardError = true;
            // Error lines go to a separate buffer from output lines.
            process.ErrorDataReceived += (sender, args) => processOutput.AddError(process.Id, args.Data);
        }

        return process;
    }
}
