using System;
using System.Threading.Tasks;
using Serilog;

namespace EvsaLix.Composition
{
    /// <summary>
    /// Runs a process as one composition host, from the process arguments to its exit code.
    /// </summary>
    public static class ProcessHost
    {
        /// <summary>
        /// How long a process started with --debug waits for a debugger.
        /// </summary>
        public static TimeSpan DebugAttachTimeout { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Set by --debugChildren: processes started through the process executor wait for a
        /// debugger too.
        /// </summary>
        public static bool EnableDebugging { get; set; }

        /// <summary>
        /// Builds the host that configure sets up, runs it until it stops and gives the exit code:
        /// 0 after a stop, 1 when building or running the host failed.
        /// </summary>
        public static async Task<int> RunHostAsync(string[] args, string name, Action<ICompositionHostBuilder> configure)
        {
            if (configure == null)
                throw new ArgumentNullException(nameof(configure));

            await DebugHelper.WaitForDebuggerAsync(args).ConfigureAwait(false);

            var hostBuilder = new CompositionHostBuilder(name);
            configure(hostBuilder);
            // The background runners need a start progress; one set up by configure is kept.
            hostBuilder.UseHostProgress();

            await using ICompositionHost host = hostBuilder.Build();
            try
            {
                await host.RunAsync().ConfigureAwait(false);
                return 0;
            }
            catch (Exception ex)
            {
                Log.Fatal(ex, "Host {Name} failed", name);
                return 1;
            }
        }
    }
}
