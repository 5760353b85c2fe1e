namespace EvsaLix;

/// <summary>
/// Defines a sequenced component that runs in the background.
/// </summary>
public interface IBackgroundRunner : ISequenceable
{
    /// <summary>
    /// Starts the runner.
    /// </summary>
    /// <param name="progressChangeHandler">The progress change handler.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    Task StartAsync(IProgressChangeHandler progressChangeHandler, CancellationToken cancellationToken);

    /// <summary>
    /// Stops the runner.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    Task StopAsync(CancellationToken cancellationToken);
}
