namespace EvsaLix.FilePlayback
{
    using System;
    using EvsaLix.Profiling;

    /// <summary>
    /// Extension methods for <see cref="FilePlaybackOptions"/>.
    /// </summary>
    public static class FilePlaybackOptionsExtensions
    {
        /// <summary>
        /// Invokes the <see cref="FilePlaybackOptions.ProgressChangeHandler"/> with the specified progress value.
        /// </summary>
        /// <param name="filePlaybackOptions">The instance containing the handler.</param>
        /// <param name="progress">The progress value to report.</param>
        public static void UpdateProgress(this FilePlaybackOptions filePlaybackOptions, Progress progress)
        {
            // With null options or no handler set, the call does nothing instead of throwing.
            // Otherwise the handler runs synchronously on the caller's thread.
            filePlaybackOptions?.ProgressChangeHandler?.Invoke(progress);
        }
    }
}
