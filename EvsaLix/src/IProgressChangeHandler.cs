namespace EvsaLix;

/// <summary>
/// Handles progress changes.
/// </summary>
public interface IProgressChangeHandler
{
    /// <summary>
    /// Handles the progress change.
    /// </summary>
    /// <param name="progress">The progress.</param>
    void HandleProgressChange(Progress progress);
}
