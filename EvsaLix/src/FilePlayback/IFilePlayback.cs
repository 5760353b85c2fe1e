namespace EvsaLix.FilePlayback;

/// <summary>
/// Controls the playback of files from an interface (e.g. from a UI tab) This may or may not require a feed
/// camera, but rather opens a file source and feeds it to a consumer (e.g. the device model)
/// </summary>
public interface IFilePlayback
{
    /// <summary>
    /// Gets the loaded file.
    /// </summary>
    /// <returns></returns>
    Task<FilePath> GetLoadedFile();

    /// <summary>
    /// Loads the file.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    /// <param name="options">The playback options.</param>
    Task LoadFile(FilePath filePath, FilePlaybackOptions options);

    /// <summary>
    /// Called when [file loaded].
    /// </summary>
    event AsyncEventHandler<FilePlaybackLoadedEventArgs> FileLoaded;
}
