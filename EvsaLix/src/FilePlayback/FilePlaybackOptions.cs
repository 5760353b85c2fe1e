namespace EvsaLix.FilePlayback
{
    using EvsaLix.Profiling;

    /// <summary>
    /// Provides configurable playback per <see cref="ISoftwareDataSource.Play"/>.
    /// </summary>
    public class FilePlaybackOptions
    {
        public FilePlaybackOptions()
        {
            // Playback uses 10 unless the caller sets another value; it is not range-checked, so
            // zero or negative values pass through.
            this.Frequency = 10d;
        }

        /// <summary>
        /// Gets or sets the frequency for playback.
        /// </summary>
        public double Frequency { get; set; }

        /// <summary>
        /// Gets or sets the handler to update progress.
        /// </summary>
        public ProgressChangeHandlerDelegate ProgressChangeHandler { get; set; }
    }
}
