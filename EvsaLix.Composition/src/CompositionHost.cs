using System;
using System.Threading;
using System.Threading.Tasks;
using EvsaLix.Extensions;
using Microsoft.Extensions.Hosting;
using SimpleInjector;

namespace EvsaLix.Composition
{
    /// <summary>
    /// Runs the generic host that CompositionHostBuilder set up over its composition graph.
    /// </summary>
    public sealed class CompositionHost : ICompositionHost
    {
        /// <summary>
        /// Name patterns of the framework assemblies that plugins share with the host rather than
        /// load again.
        /// </summary>
        public static readonly Wildcard[] SharedAssemblyMatchers = new Wildcard[]
        {
            new Wildcard("EvsaLix"),
            new Wildcard("EvsaLix.System"),
            new Wildcard("EvsaLix.Configuration"),
            new Wildcard("EvsaLix.Composition"),
            new Wildcard("EvsaLix.Application"),
            new Wildcard("SimpleInjector*"),
            new Wildcard("Microsoft.Extensions.*"),
            new Wildcard("Serilog*"),
            new Wildcard("System.Reactive*"),
            new Wildcard("Newtonsoft.Json"),
            new Wildcard("MessagePack*")
        };

        private readonly IHostBuilder _hostBuilder;
        private readonly CompositionGraph _graph;
        private IHost _host;

        public CompositionHost(IHostBuilder hostBuilder, CompositionGraph graph)
        {
            _hostBuilder = hostBuilder ?? throw new ArgumentNullException(nameof(hostBuilder));
            _graph = graph ?? throw new ArgumentNullException(nameof(graph));
        }

        public async Task RunAsync(CancellationToken cancellationToken = default)
        {
            CompositionEventSource.Log.CompositionHostComposeBegin(_graph.Name);

            // Building the host runs the configuration and the composers; the deferred plugin
            // registrations follow, before anything is resolved from the graph.
            _host = _hostBuilder.Build();
            _graph.CompleteRegistrations();
            _host.UseSimpleInjector(_graph);

            CompositionEventSource.Log.CompositionHostComposeEnd(_graph.Name);
            CompositionEventSource.Log.CompositionHostStartBegin(_graph.Name);

            await _host.StartAsync(cancellationToken).ConfigureAwait(false);

            CompositionEventSource.Log.CompositionHostStartEnd(_graph.Name);

            // Completes once the application is asked to stop and the host has stopped.
            await _host.WaitForShutdownAsync(cancellationToken).ConfigureAwait(false);
        }

        public ValueTask DisposeAsync()
        {
            // The service provider disposes the graph with itself; a host that was never built
            // leaves the graph to be disposed here.
            if (_host is null)
            {
                _graph.Dispose();
            }
            else
            {
                _host.Dispose();
            }

            return default;
        }
    }
}
