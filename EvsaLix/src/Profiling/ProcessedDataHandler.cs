namespace EvsaLix.Profiling
{
    using System.Threading.Tasks;

    /// <summary>
    /// Provides helpers for creating and working with <see cref="IProcessedData"/> handler delegates.
    /// </summary>
    public static class ProcessedDataHandler
    {
        /// <summary>
        /// Gets a no-op processed data handler delegate that completes successfully without doing any processing.
        /// </summary>
        /// <value>A delegate that always returns a completed <see cref="ValueTask"/>.</value>
        public static ProcessedDataHandlerDelegate Empty => _ => new ValueTask();
    }
}
