namespace EvsaLix.Profiling
{
    /// <summary>
    /// Provides predefined <see cref="Sequence"/> values used when registering or unregistering
    /// <see cref="IProcessedDataHandler"/> instances with an <see cref="IProcessedDataHandlerRegistry"/>.
    /// </summary>
    /// <remarks>
    /// These sequences are used to determine the execution order of processed data handlers within the pipeline:
    /// lower numbers are executed first.
    /// </remarks>
    public static class ProcessedDataHandlingSequences
    {
        /// <summary>
        /// Sequence used for translation handlers (e.g. converting raw data into processed data).
        /// </summary>
        public static readonly Sequence Translation = new Sequence(1000);

        /// <summary>
        /// Sequence used for display handlers (e.g. rendering processed data to the UI).
        /// </summary>
        public static readonly Sequence Display = new Sequence(2000);
    }
}
