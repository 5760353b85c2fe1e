/*
 * Runs the process host end to end with small composition sources whose background runners log
 * their start and stop into a shared queue, then checks the exit code and the logged order. Each
 * test builds the host through RunHostAsync, which hands the builder to Compose. The host, not the
 * test, creates the runners, so they can only report through the static Events queue. Last asks
 * the application to stop as it starts, which lets a normal run end on its own.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using EvsaLix;
using EvsaLix.Composition;
using EvsaLix.Configuration;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Xunit;

namespace Composition.Tests
{
    public class ProcessHostTests
    {
        /// <summary>
        /// Static because the host, not the test, creates the runner instances; all tests in the
        /// class share it.
        /// </summary>
        private static readonly ConcurrentQueue<string> Events = new ConcurrentQueue<string>();

        public ProcessHostTests()
        {
            // xUnit creates a new class instance for each test, so this empties the events left by
            // the previous test.
            while (Events.TryDequeue(out _)) { }
        }

        /// <summary>
        /// The test runner's domain has no entry assembly to find assemblies beside, so the finder
        /// is given.
        /// </summary>
        private static void Compose<T>(ICompositionHostBuilder builder) where T : class, ICompositionSource, new() =>
            builder.UseAssemblyFinder(AssemblyFinder.Default).UseCompositionSource<T>();

        [Fact]
        public async Task RunnersStartBySequenceAndTheHostStopsWhenAsked()
        {
            int exitCode = await ProcessHost.RunHostAsync(new string[0], "Test", b => Compose<OrderSource>(b));

            Assert.Equal(0, exitCode);
            // Starts follow Sequence 1, 2, 3 although OrderSource registers 3, 1, 2, and stops run
            // in reverse.
            Assert.Equal(new[] { "start 1", "start 2", "start 3", "stop 3", "stop 2", "stop 1" }, Events);
        }

        [Fact]
        public async Task AFailingRunnerEndsTheStartWithExitCode1()
        {
            int exitCode = await ProcessHost.RunHostAsync(new string[0], "Test", b => Compose<FailingSource>(b));

            Assert.Equal(1, exitCode);
            // Failing throws at sequence 2, so Last never starts and First, already started, logs
            // no stop.
            Assert.Equal(new[] { "start 1" }, Events);
        }

        [Fact]
        public async Task AMissingSettingsFileEndsTheStartWithExitCode1()
        {
            // CodeBase is a file URI, and LocalPath turns it into a path in the folder that holds
            // the production settings file.
            string settings = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ProcessHost).Assembly.CodeBase).LocalPath), "EvsaLix.Composition.appsettings.Production.json");
            // The file is moved rather than deleted so the finally block can put it back for later
            // tests.
            File.Move(settings, settings + ".moved");
            try
            {
                int exitCode = await ProcessHost.RunHostAsync(new string[0], "Test", b => Compose<OrderSource>(b));

                Assert.Equal(1, exitCode);
                // The host fails before any runner is started.
                Assert.Empty(Events);
            }
            finally
            {
                File.Move(settings + ".moved", settings);
            }
        }

        public sealed class OrderSource : ICompositionSource
        {
            public void Configure(CompositionGraph compositionGraph, IConfiguration configuration) { }

            public void Compose(CompositionGraph graph, IConfiguration configuration)
            {
                graph.RegisterBackgroundRunner<Last>();
                graph.RegisterBackgroundRunner<First>();
                graph.RegisterBackgroundRunner<Second>();
            }
        }

        public sealed class FailingSource : ICompositionSource
        {
            public void Configure(CompositionGraph compositionGraph, IConfiguration configuration) { }

            public void Compose(CompositionGraph graph, IConfiguration configuration)
            {
                graph.RegisterBackgroundRunner<First>();
                graph.RegisterBackgroundRunner<Failing>();
                graph.RegisterBackgroundRunner<Last>();
            }
        }

        public abstract class Runner : IBackgroundRunner
        {
            protected Runner(int sequence) => Sequence = new Sequence(sequence);

            public Sequence Sequence { get; }

            public virtual Task StartAsync(IProgressChangeHandler progressChangeHandler, CancellationToken cancellationToken)
            {
                Events.Enqueue("start " + Sequence);
                return Task.CompletedTask;
            }

            public Task StopAsync(CancellationToken cancellationToken)
            {
                Events.Enqueue("stop " + Sequence);
                return Task.CompletedTask;
            }
        }

        public sealed class First : Runner
        {
            public First() : base(1) { }
        }

        public sealed class Second : Runner
        {
            public Second() : base(2) { }
        }

        public sealed class Failing : Runner
        {
            /// <summary>
            /// Shares sequence 2 with Second; in FailingSource it is the only runner between First
            /// and Last.
            /// </summary>
            public Failing() : base(2) { }

            /// <summary>
            /// Throws directly instead of returning a faulted task.
            /// </summary>
            public override Task StartAsync(IProgressChangeHandler progressChangeHandler, CancellationToken cancellationToken) =>
                throw new InvalidOperationException("runner failed");
        }

        /// <summary>
        /// Asks the application to stop once it has started.
        /// </summary>
        public sealed class Last : Runner
        {
            private readonly IHostApplicationLifetime _lifetime;

            public Last(IHostApplicationLifetime lifetime) : base(3) => _lifetime = lifetime;

            public override Task StartAsync(IProgressChangeHandler progressChangeHandler, CancellationToken cancellationToken)
            {
                // Stop is requested before this runner logs its start, yet the logs show every
                // start completes before any stop.
                _lifetime.StopApplication();
                return base.StartAsync(progressChangeHandler, cancellationToken);
            }
        }
    }
}
