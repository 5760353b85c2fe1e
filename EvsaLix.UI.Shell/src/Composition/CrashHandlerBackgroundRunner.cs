/*
 * Background runner that owns one CrashHandler for the process lifetime, running in the Process
 * sequence. StartAsync creates the handler from the null-checked constructor arguments. StopAsync
 * or Dispose disposes it and clears it. Both start and stop complete synchronously and return an
 * already completed task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvsaLix.Composition;

namespace EvsaLix.UI.Shell.Composition
{
    public sealed class CrashHandlerBackgroundRunner : IBackgroundRunner
    {
        private readonly ApplicationArguments _applicationArguments;
        private readonly IShutdownBroadcaster _shutdownBroadcaster;
        private CrashHandler _crashHandler;

        public CrashHandlerBackgroundRunner(IShutdownBroadcaster shutdownBroadcaster, ApplicationArguments applicationArguments)
        {
            _shutdownBroadcaster = shutdownBroadcaster ?? throw new ArgumentNullException(nameof(shutdownBroadcaster));
            _applicationArguments = applicationArguments ?? throw new ArgumentNullException(nameof(applicationArguments));
        }

        public Sequence Sequence
        {
            get { return BackgroundRunnerSequences.Process; }
        }

        public void Dispose()
        {
            _crashHandler?.Dispose();
            // Clearing the field makes any further Dispose or StopAsync call a no-op.
            _crashHandler = null;
        }

        public Task StartAsync(IProgressChangeHandler progressChangeHandler, CancellationToken cancellationToken)
        {
            _crashHandler = new CrashHandler(_shutdownBroadcaster, _applicationArguments);

            return Task.CompletedTask;
        }

        public Task StopAsync(CancellationToken cancellationToken)
        {
            Dispose();

            return Task.CompletedTask;
        }
    }
}
