namespace EvsaLix;

/// <summary>
/// A disposable context that tracks progress.
/// </summary>
public interface IProgressContext : IProgressChangeHandler, IDisposable
{
    /// <summary>
    /// Gets the progress.
    /// </summary>
    /// <value>
    /// The progress.
    /// </value>
    Progress Progress { get; }
}
