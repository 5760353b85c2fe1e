namespace EvsaLix.Logging
{
    /// <summary>
    /// Provides data for the output file change event.
    /// </summary>
    public class DataLoggingOutputFileChangedArgs : AsyncEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataLoggingOutputFileChangedArgs"/> class.
        /// </summary>
        /// <param name="outputFile">Information about the changed output file.</param>
        public DataLoggingOutputFileChangedArgs(FilePath outputFile)
        {
            // Not null-checked; ObserveLogFileChanged hands this value to subscribers unchanged,
            // null included.
            this.OutputFile = outputFile;
        }

        /// <summary>
        /// Gets the new output file.
        /// </summary>
        public FilePath OutputFile { get; }
    }
}
