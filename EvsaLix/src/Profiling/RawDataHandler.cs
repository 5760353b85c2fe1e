namespace EvsaLix.Profiling
{
    using System.Threading.Tasks;

    /// <summary>
    /// Provides helpers for working with <see cref="IRawData"/> handler delegates.
    /// </summary>
    public static class RawDataHandler
    {
        /// <summary>
        /// Gets an empty <see cref="RawDataHandlerDelegate"/> that completes immediately without performing any work.
        /// </summary>
        /// <value>
        /// A delegate that completes successfully without processing <see cref="IRawData"/>.
        /// </value>
        public static RawDataHandlerDelegate Empty => _ => new ValueTask();
    }
}
