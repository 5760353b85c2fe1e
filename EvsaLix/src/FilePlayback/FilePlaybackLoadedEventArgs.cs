namespace EvsaLix.FilePlayback
{
    /// <summary>
    /// Provides event about the load of the source file.
    /// </summary>
    public class FilePlaybackLoadedEventArgs : AsyncEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FilePlaybackLoadedEventArgs"/> class.
        /// </summary>
        /// <param name="loadedFile">Information about the loaded file.</param>
        public FilePlaybackLoadedEventArgs(FilePath loadedFile)
        {
            // Stored as given; a null path is not rejected here and reaches handlers unchanged.
            this.LoadedFile = loadedFile;
        }

        /// <summary>
        /// Gets the information about the loaded file.
        /// </summary>
        public FilePath LoadedFile { get; }
    }
}
