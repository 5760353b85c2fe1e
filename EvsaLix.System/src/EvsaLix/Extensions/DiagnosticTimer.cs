using System.Diagnostics;

namespace EvsaLix.Extensions;

/// <summary>
/// Presented as a way to easily time the running of an arbitrary action
/// throughout your code.
/// </summary>
public static class DiagnosticTimer
{
    /// <summary>
    /// Times an arbitrary action.
    /// </summary>
    /// <param name="actionDescription">A description of the action being timed.</param>
    /// <param name="action">The action to execute and time.</param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when the action to run is null.
    /// <list type="bullet">
    /// <item>action</item>
    /// </list>
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// Thrown if the action description is null, empty or white space (uses String.IsNullOrWhiteSpace).
    /// </exception>
    public static void TimeOperation(string actionDescription, Action action)
    {
        // action is validated before actionDescription, so a call with both invalid reports the
        // action.
        if (action == null)
        {
            throw new ArgumentNullException(nameof(action));
        }

        if (string.IsNullOrWhiteSpace(actionDescription))
        {
            throw new ArgumentException("Value cannot be null or whitespace.", nameof(actionDescription));
        }

        // The elapsed time is measured but not reported or returned, so the description only
        // serves the argument check.
        var stopWatch = new Stopwatch();
        stopWatch.Start();
        // If the action throws, the exception propagates and the stopwatch is never stopped.
        action();
        stopWatch.Stop();
    }
}
