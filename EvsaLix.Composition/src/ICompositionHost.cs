using System;
using System.Threading;
using System.Threading.Tasks;

namespace EvsaLix.Composition
{
    /// <summary>
    /// A built composition host; disposing it disposes its graph.
    /// </summary>
    public interface ICompositionHost : IAsyncDisposable
    {
        /// <summary>
        /// Composes the graph, starts the host and completes once the host has stopped.
        /// </summary>
        Task RunAsync(CancellationToken cancellationToken = default);
    }
}
