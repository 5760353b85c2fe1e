namespace EvsaLix.Logging
{
    using System;
    using EvsaLix.Profiling;

    /// <summary>
    /// Encapsulates all contextual information used while logging profiling data.
    /// </summary>
    public sealed class DataLogContext : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataLogContext"/> class.
        /// </summary>
        /// <param name="outputFileTemplate">The base output <see cref="FilePath"/> used to derive all data set artifacts.</param>
        /// <param name="dataSet">The profiling data set being logged.</param>
        /// <param name="position">The logging position (first, middle, or last) within the frame sequence.</param>
        public DataLogContext(FilePath outputFileTemplate, ProfilingDataSet dataSet, DataLogPosition position)
        {
            // The template is stored unchecked and may be null, unlike the data set.
            this.OutputFileTemplate = outputFileTemplate;
            this.DataSet = dataSet ?? throw new ArgumentNullException(nameof(dataSet));
            this.Position = position;
        }

        /// <summary>
        /// Gets the output template file path.
        /// </summary>
        public FilePath OutputFileTemplate { get; }

        /// <summary>
        /// Gets the profiling data set to be logged.
        /// </summary>
        public ProfilingDataSet DataSet { get; }

        /// <summary>
        /// Gets the logging position within the batch (e.g., first, middle, or last).
        /// </summary>
        public DataLogPosition Position { get; }

        /// <summary>
        /// Releases any resources associated with this context.
        /// </summary>
        public void Dispose()
        {
            // The context owns the data set, and disposing it releases the set's processed data.
            // If the data must outlive the context, pass a set obtained from
            // ProfilingDataSet.Borrow.
            this.DataSet?.Dispose();
        }
    }
}
