namespace System.Diagnostics;

/// <summary>
/// Extensions to executable process.
/// </summary>
public static class ExecutableProcessExtensions
{
    /// <summary>
    /// Kills all running processes.
    /// </summary>
    /// <param name="executableProcess">The executable process.</param>
    /// <exception cref="System.ArgumentNullException">When executable process is null.</exception>
    public static void KillAll(this ExecutableProcess executableProcess)
    {
        // Rejecting null here keeps the error on the extension argument rather than on the
        // GetRunning call.
        if (executableProcess == null)
        {
            throw new ArgumentNullException(nameof(executableProcess));
        }

        // Kills every process with a matching name, including instances this object never started;
        // TryKill swallows per-process failures.
        executableProcess.GetRunning()
                         .ForEach(p => p.TryKill());
    }
}
