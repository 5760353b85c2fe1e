using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Hosting.Internal;

namespace EvsaLix.Composition
{
    /// <summary>
    /// The generic host without its own log messages: once the lifetime lets it start, it starts the
    /// hosted services in registration order and stops them in reverse order.
    /// </summary>
    internal sealed class QuietHost : IHost
    {
        private readonly ApplicationLifetime _applicationLifetime;
        private readonly IHostLifetime _hostLifetime;
        private IHostedService[] _hostedServices = Array.Empty<IHostedService>();

        public QuietHost(IServiceProvider services, IHostApplicationLifetime applicationLifetime, IHostLifetime hostLifetime)
        {
            Services = services ?? throw new ArgumentNullException(nameof(services));
            _applicationLifetime = applicationLifetime as ApplicationLifetime;
            _hostLifetime = hostLifetime ?? throw new ArgumentNullException(nameof(hostLifetime));
        }

        public IServiceProvider Services { get; }

        public async Task StartAsync(CancellationToken cancellationToken = default)
        {
            await _hostLifetime.WaitForStartAsync(cancellationToken).ConfigureAwait(false);

            // Resolved only now, since the hosted services come from the graph, which is ready
            // once the host has been built.
            _hostedServices = Services.GetServices<IHostedService>().ToArray();

            foreach (IHostedService hostedService in _hostedServices)
            {
                await hostedService.StartAsync(cancellationToken).ConfigureAwait(false);
            }

            _applicationLifetime?.NotifyStarted();
        }

        public async Task StopAsync(CancellationToken cancellationToken = default)
        {
            _applicationLifetime?.StopApplication();

            foreach (IHostedService hostedService in Enumerable.Reverse(_hostedServices))
            {
                await hostedService.StopAsync(cancellationToken).ConfigureAwait(false);
            }

            await _hostLifetime.StopAsync(cancellationToken).ConfigureAwait(false);

            _applicationLifetime?.NotifyStopped();
        }

        public void Dispose()
        {
            (Services as IDisposable)?.Dispose();
        }
    }
}
