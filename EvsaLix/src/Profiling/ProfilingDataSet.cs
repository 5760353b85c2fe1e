namespace EvsaLix.Profiling
{
    using System;
    using EvsaLix.Results;

    /// <summary>
    /// Represents a coherent unit of profiling output for a given source frame consisting of the derived
    /// processed image data and any associated scalar/vector results computed from that same frame.
    /// </summary>
    public sealed class ProfilingDataSet : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProfilingDataSet"/> class.
        /// </summary>
        /// <param name="processedData">Processed output image buffer for the frame.</param>
        /// <param name="resultValues">Collection of result values derived from that frame.</param>
        public ProfilingDataSet(IProcessedData processedData, IResultValueCollection resultValues)
        {
            // Both parts are required so Dispose and Borrow can rely on them being non-null.
            this.ProcessedData = processedData ?? throw new ArgumentNullException(nameof(processedData));
            this.ResultValues = resultValues ?? throw new ArgumentNullException(nameof(resultValues));
        }

        /// <summary>
        /// Gets the processed image buffer.
        /// </summary>
        public IProcessedData ProcessedData { get; }

        /// <summary>
        /// Gets the collection of result values derived for this frame.
        /// </summary>
        public IResultValueCollection ResultValues { get; }

        /// <inheritdoc />
        public void Dispose()
        {
            // Only the processed data is released; the result values are shared with every
            // borrowed copy and are never disposed here.
            this.ProcessedData?.Dispose();
        }

        /// <summary>
        /// Creates a new <see cref="ProfilingDataSet"/> instance with a borrowed copy of the processed image
        /// and the same result values as this instance.
        /// Unlike a plain <see langword="ref"/> struct, the borrow approach avoids exposing a
        /// stack-allocated object that could be captured erroneously and outlive the owning stack frame.
        /// </summary>
        /// <returns>A new <see cref="ProfilingDataSet"/> instance referencing the borrowed processed image.</returns>
        public ProfilingDataSet Borrow()
        {
            // The processed data is borrowed, but the result collection is passed by reference.
            // Each borrowed set must be disposed on its own.
            return new ProfilingDataSet(this.ProcessedData.Borrow(), this.ResultValues);
        }
    }
}
