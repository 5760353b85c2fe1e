namespace EvsaLix.FilePlayback;

/// <summary>
/// Allows a device (manifested as a camera bus object) to playback file contents of some sort.
/// </summary>
public interface IFilePlaybackDevice : IFilePlayback
{
    /// <summary>
    /// Starts playback of the loaded file
    /// </summary>
    Task Start();

    /// <summary>
    /// Stops playback of the file
    /// </summary>
    Task Stop();

    /// <summary>
    /// Gets the data available event.
    /// </summary>
    event AsyncEventHandler<FilePlaybackEventArgs> DataAvailable;
}
