namespace EvsaLix.FilePlayback
{
    using EvsaLix.Profiling;

    /// <summary>
    /// Provides information about read data from file.
    /// </summary>
    public class FilePlaybackEventArgs : AsyncEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FilePlaybackEventArgs"/> class.
        /// </summary>
        /// <param name="rawData">Information about the read data.</param>
        public FilePlaybackEventArgs(IRawData rawData)
        {
            // Stored without a null check; handlers receive the same raw data reference that the
            // source passed in.
            this.RawData = rawData;
        }

        /// <summary>
        /// Gets the information about the read data.
        /// </summary>
        public IRawData RawData { get; }
    }
}
