/*
 * Hooks the WPF application into the host as a background runner. Starting hands the composition
 * graph to the WpfApplication that ConfigureWpf already created, and stopping waits for that
 * application to stop.
 */
using EvsaLix;
using Microsoft.Extensions.Hosting;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace EvsaLix.Composition
{
    public class WpfApplicationBackgroundRunner : IBackgroundRunner, ISequenceable
    {
        private readonly CompositionGraph _compositionGraph;
        private readonly IHostApplicationLifetime _hostApplicationLifetime;
        private readonly IWpfApplication _wpfApplication;
        private readonly WpfOptions _wpfOptions;

        public WpfApplicationBackgroundRunner(IWpfApplication wpfApplication, WpfOptions wpfOptions, CompositionGraph compositionGraph, IHostApplicationLifetime hostApplicationLifetime)
        {
            _wpfApplication = wpfApplication ?? throw new ArgumentNullException(nameof(wpfApplication));
            _wpfOptions = wpfOptions ?? throw new ArgumentNullException(nameof(wpfOptions));
            _compositionGraph = compositionGraph ?? throw new ArgumentNullException(nameof(compositionGraph));
            _hostApplicationLifetime = hostApplicationLifetime ?? throw new ArgumentNullException(nameof(hostApplicationLifetime));
        }

        public Sequence Sequence { get; } = BackgroundRunnerSequences.Host;

        /// <summary>
        /// Starts the background runner
        /// </summary>
        public Task StartAsync(IProgressChangeHandler progressChangeHandler, CancellationToken cancellationToken)
        {
            // Subscribed before Start so that an exit during startup is not missed.
            // LinkHostLifetime is read when the exit happens, not at subscription.
            _wpfApplication.ApplicationExited += (s, e) =>
            {
                if (_wpfOptions.LinkHostLifetime) _hostApplicationLifetime.StopApplication();
            };

            // Second start phase; it reuses the thread that ConfigureWpf's Start(WpfOptions)
            // created.
            _wpfApplication.Start(_compositionGraph);

            // Returns at once, without waiting for the WPF application to run.
            return Task.CompletedTask;
        }

        public async Task StopAsync(CancellationToken cancellationToken)
        {
            // ConfigureAwait(false) lets the rest of the method resume without the caller's
            // synchronization context.
            await _wpfApplication.Stop().ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
