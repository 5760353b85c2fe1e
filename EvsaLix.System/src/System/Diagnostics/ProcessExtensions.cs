using EvsaLix.Extensions;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace System.Diagnostics;

/// <summary>
/// Extensions to a Process
/// </summary>
public static class ProcessExtensions
{
    /// <summary>
    /// The time to wait for a killed process to finish exiting after a timeout.
    /// </summary>
    private static readonly TimeSpan FinalExitTimeout = TimeSpan.FromSeconds(5);

    /// <summary>
    /// Brings the process into the foreground.
    /// </summary>
    /// <param name="process">The process.</param>
    /// <exception cref="System.ArgumentNullException">When the process is null</exception>
    public static void BringToFront(this Process process)
    {
        // Null is rejected before reading the window handle.
        if (process == null)
        {
            throw new ArgumentNullException(nameof(process));
        }

        // The handle is zero when the process has no main window.
        var handle = process.MainWindowHandle;
        // A minimised window is restored first, since it cannot be brought to the front as is.
        if (NativeMethods.IsIconic(handle))
        {
            NativeMethods.ShowWindow(handle, NativeMethods.ShowWindowCommands.SW_RESTORE);
        }

        NativeMethods.SetForegroundWindow(handle);
    }

    /// <summary>
    /// Runs the specified process and waits for it to exit
    /// </summary>
    /// <param name="process"></param>
    /// <param name="exitCode"></param>
    /// <param name="killWhenTimedOut"></param>
    /// <param name="timeout"></param>
    /// <exception cref="ArgumentNullException"></exception>
    /// <returns>
    /// True when the process exited before the timeout expired; false otherwise
    /// </returns>
    public static bool Run(this Process process, out int exitCode, bool killWhenTimedOut = false, TimeSpan? timeout = null)
    {
        // Null is rejected before the process is started.
        if (process == null)
        {
            throw new ArgumentNullException(nameof(process));
        }

        // Output reading starts only after Start, which is required before BeginOutputReadLine and
        // BeginErrorReadLine.
        process.Start();
        if (process.StartInfo.RedirectStandardError)
        {
            process.BeginErrorReadLine();
        }

        if (process.StartInfo.RedirectStandardOutput)
        {
            process.BeginOutputReadLine();
        }

        // With no timeout the wait is unbounded and the result is always true.
        if (timeout == null)
        {
            process.WaitForExit();
            exitCode = process.ExitCode;
            return true;
        }

        // Example: a timeout of 2.5 seconds becomes 2500 milliseconds.
        var exited = process.WaitForExit((int)timeout.Value.TotalMilliseconds);
        if (exited)
        {
            exitCode = process.ExitCode;
            return true;
        }

        // Without kill the process is left running and only the wait ends.
        if (killWhenTimedOut)
        {
            // The process may exit between the wait and the kill, so both errors are ignored.
            if (!process.HasExited)
            {
                try
                {
                    process.Kill();
                }
                catch (InvalidOperationException)
                {
                    /* Ignored */
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    /* Ignored */
                }
            }

            // Waits up to five seconds for the kill to take effect; the result still reports a
            // timeout.
            SpinWait.SpinUntil(() => process.HasExited, FinalExitTimeout);
        }

        // -1 marks a timeout, even when the process was killed.
        exitCode = -1;
        return false;
    }

    /// <summary>
    /// Runs the process asynchronously.
    /// Waits until the process exists when there is no cancellation token supplied.
    /// When cancellation token is supplied, the task will complete when the process exits or when the cancellation token is signalled.
    /// </summary>
    /// <param name="process">The process to run.</param>
    /// <param name="killWhenCancelled">true to kill the child process if the specified cancellation token is signalled; otherwise cancel waiting for the process to exit.</param>
    /// <param name="cancellationToken">An optional cancellation token.</param>
    /// <returns>A  Task&lt;int&gt; which represents the exit code of the process.</returns>
    /// <exception cref="ArgumentNullException">When the specified process is null.</exception>
    public static Task<int> RunAsync(this Process process, bool killWhenCancelled = false, CancellationToken? cancellationToken = null)
    {
        // Null is rejected before any tokens or handlers are made.
        if (process == null)
        {
            throw new ArgumentNullException(nameof(process));
        }

        // Kept for an elevated start; replaced below by the real wait task in both paths.
        var waitTask = Task.FromResult(0);

        // A linked source lets this method cancel the wait without cancelling the caller's token.
        var tokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken ?? CancellationToken.None);
        var actualCancellationToken = tokenSource.Token;
        // The callback runs once, when the caller's token fires.
        actualCancellationToken.Register(() =>
        {
            if (killWhenCancelled)
            {
                // If the process has already exited there is nothing to kill.
                if (HasExitedSafely(process))
                {
                    return;
                }

                try
                {
                    process.Kill();
                }
                catch (InvalidOperationException)
                {
                    /* Ignored */
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    /* Ignored */
                }
            }
            else
            {
                // Without kill, cancelling the linked token ends only the wait; the process keeps
                // running.
                tokenSource.Cancel();
            }
        });

        // The runas verb, in any case, marks an elevated start.
        var isElevatedProcess = "runas".CaseInsensitiveEquals(process.StartInfo.Verb);

        if (!isElevatedProcess)
        {
            // The exit handler is attached before Start so a fast exit is not missed.
            var tcs = new TaskCompletionSource<int>();
            waitTask = tcs.Task;
            if (!killWhenCancelled)
            {
                // Without kill, the wait ends as canceled when the token fires.
                actualCancellationToken.Register(() => tcs.TrySetCanceled());
            }
            process.EnableRaisingEvents = true;
            process.Exited += (sender, args) =>
            {
                // A canceled wait gives a canceled task rather than an exit code.
                if (actualCancellationToken.IsCancellationRequested)
                {
                    tcs.TrySetCanceled();
                }
                else
                {
                    tcs.TrySetResult(process.ExitCode);
                }
            };
        }

        // Start happens after the handler is set and before output reading begins.
        process.Start();

        async Task<int> SpinWaitForTermination()
        {
            // Polls, treating an unreadable state as still running.
            await AsyncSpinWait.SpinUntil(() => HasExitedSafely(process) || actualCancellationToken.IsCancellationRequested).ConfigureAwait(false);
            // A cancelled wait throws instead of reading an exit code.
            actualCancellationToken.ThrowIfCancellationRequested();
            return process.ExitCode;
        }

        // Elevated processes can't be tracked using the .Net framework Process.Exited event.
        // Therefore a custom spin wait is required.
        if (isElevatedProcess)
        {
            // Task.Run with the token means the task is canceled if the token fires before polling
            // starts.
            waitTask = Task.Run(SpinWaitForTermination, actualCancellationToken);
        }

        // Output reading begins only after Start.
        if (process.StartInfo.RedirectStandardError)
        {
            process.BeginErrorReadLine();
        }

        if (process.StartInfo.RedirectStandardOutput)
        {
            process.BeginOutputReadLine();
        }

        return waitTask;
    }

    /// <summary>
    /// Starts up the specified process.
    /// </summary>
    /// <param name="process">The process.</param>
    /// <exception cref="ArgumentNullException">When process is null.</exception>
    public static void Startup(this Process process)
    {
        // Null is rejected before the process is started.
        if (process == null)
        {
            throw new ArgumentNullException(nameof(process));
        }

        // Output reading must follow Start.
        process.Start();
        if (process.StartInfo.RedirectStandardError)
        {
            process.BeginErrorReadLine();
        }

        if (process.StartInfo.RedirectStandardOutput)
        {
            process.BeginOutputReadLine();
        }
    }

    /// <summary>
    /// Tries to kill the specified process.
    /// </summary>
    /// <param name="process"> The process.</param>
    /// <exception cref="ArgumentNullException">When process is null</exception>
    public static void TryKill(this Process process)
    {
        // Null is rejected before trying to kill.
        if (process == null)
        {
            throw new ArgumentNullException(nameof(process));
        }

        try
        {
            // After killing, the wait is at most five seconds.
            process.Kill();
            process.WaitForExit((int)TimeSpan.FromSeconds(5).TotalMilliseconds);
        }
        catch (InvalidOperationException)
        {
            /* Ignored */
        }
        catch (System.ComponentModel.Win32Exception)
        {
            /* Ignored */
        }
    }

    internal static bool HasExitedSafely(Process process)
    {
        try
        {
            // HasExited throws when the process cannot be read, for example an elevated process
            // without access.
            return process.HasExited;
        }
        catch
        {
            // Any error counts as still running, so polling goes on.
            return false;
        }
    }
}
