namespace EvsaLix.Profiling;

/// <summary>
/// Capture specific settings.
/// </summary>
public interface ICaptureSettings
{
    /// <summary>
    /// Handles resetting statistics on start.
    /// </summary>
    Task ResetStatisticsOnStart();

    /// <summary>
    /// Occurs when reset statistics settings is changed.
    /// </summary>
    event AsyncEventHandler<FrameChangedEventArgs> ResetStatisticsChanged;
}
