/*
 * Forwards every execute and start call to the matching method on ExecutableProcess, replacing the
 * caller's argument builder with one from WithDebugArguments. The wrapper reads
 * ProcessHost.EnableDebugging when the returned delegate runs, not when it is created, so the
 * flag's value at that moment decides whether debug switches are added.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using EvsaLix.Extensions;

namespace EvsaLix.Composition
{
    /// <summary>
    /// Runs executable processes; with ProcessHost.EnableDebugging set, each one is started with the
    /// debug switches so that it waits for a debugger and passes them on to its own children.
    /// </summary>
    public sealed class ProcessExecutor : IProcessExecutor
    {
        public int Execute(ExecutableProcess process, Action<ProcessArgumentBuilder> argumentBuilder = null, ProcessOutput processOutput = null, TimeSpan? timeout = null) =>
            process.Execute(WithDebugArguments(argumentBuilder), processOutput, timeout);

        public Task<int> ExecuteAsync(ExecutableProcess process, Action<ProcessArgumentBuilder> argumentBuilder = null, ProcessOutput processOutput = null, CancellationToken? cancellationToken = null) =>
            process.ExecuteAsync(WithDebugArguments(argumentBuilder), processOutput, cancellationToken);

        public int ExecuteElevated(ExecutableProcess process, Action<ProcessArgumentBuilder> argumentBuilder = null, TimeSpan? timeout = null) =>
            process.ExecuteElevated(WithDebugArguments(argumentBuilder), timeout);

        public Task<int> ExecuteElevatedAsync(ExecutableProcess process, Action<ProcessArgumentBuilder> argumentBuilder = null, CancellationToken? cancellationToken = null) =>
            process.ExecuteElevatedAsync(WithDebugArguments(argumentBuilder), cancellationToken);

        public Process Start(ExecutableProcess process, Action<ProcessArgumentBuilder> argumentBuilder = null, ProcessOutput processOutput = null) =>
            process.Start(WithDebugArguments(argumentBuilder), processOutput);

        public Process StartElevated(ExecutableProcess process, Action<ProcessArgumentBuilder> argumentBuilder = null) =>
            process.StartElevated(WithDebugArguments(argumentBuilder));

        /// <summary>
        /// A null argumentBuilder still yields a delegate, so the debug switches can be added even
        /// when the caller passes no arguments.
        /// </summary>
        private static Action<ProcessArgumentBuilder> WithDebugArguments(Action<ProcessArgumentBuilder> argumentBuilder) => builder =>
        {
            argumentBuilder?.Invoke(builder);

            // The caller's arguments are added first and the debug switches after them.
            if (ProcessHost.EnableDebugging)
            {
                DebugHelper.ConfigureDebugArguments(builder, new DebugOptions { WaitForDebuggerAttach = true, EnableDebuggingChildProcesses = true });
            }
        };
    }
}
