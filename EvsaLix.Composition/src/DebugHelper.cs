/*
 * Parses debugger flags from command-line arguments, can block until a debugger attaches, and
 * passes the flags on to child processes. WaitForDebugger and WaitForDebuggerAsync do the same
 * steps, one blocking and one awaiting the wait. Both first print the process name and id to
 * standard error so someone can attach. Both set the static ProcessHost.EnableDebugging switch
 * when child debugging is requested. ConfigureDebugArguments does the reverse, turning
 * DebugOptions back into arguments.
 */
using EvsaLix.Extensions;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace EvsaLix.Composition
{
    public static class DebugHelper
    {
        private static DebugOptions GetDebugOptions(string[] args)
        {
            var result = new DebugOptions();
            // Order matters because --debug is a prefix of the other two flags, so those are
            // tested first; for example, --debugChildren sets only EnableDebuggingChildProcesses.
            // Matching is by prefix, so --debug=true and --debug-brk=true also match.
            foreach(var arg in args)
            {
                if(arg.CaseInsensitiveStartsWith("--debug-brk"))
                {
                    result.BreakOnDebuggerAttach = true;
                }
                else if(arg.CaseInsensitiveStartsWith("--debugChildren"))
                {
                    result.EnableDebuggingChildProcesses = true;
                }
                else if (arg.CaseInsensitiveStartsWith("--debug"))
                {
                    result.WaitForDebuggerAttach = true;
                }
            }

            // Breaking implies waiting, so --debug-brk alone sets both flags.
            result.WaitForDebuggerAttach = result.WaitForDebuggerAttach || result.BreakOnDebuggerAttach;
            
            return result;
        }

        public static void WaitForDebugger(string[] args)
        {
            var debugOptions = GetDebugOptions(args);
            if(debugOptions.WaitForDebuggerAttach)
            {
                var currentProcess = Process.GetCurrentProcess();
                Console.Error.WriteLine($"{OutputPrefixes.DebugAttach} waiting to attach to process {currentProcess.ProcessName} ({currentProcess.Id})");
                Console.Error.Flush();
                // Waits at most ProcessHost.DebugAttachTimeout, and execution goes on after that
                // whether or not a debugger attached.
                System.Threading.SpinWait.SpinUntil(() => Debugger.IsAttached, ProcessHost.DebugAttachTimeout);

                if (debugOptions.BreakOnDebuggerAttach)
                {
                    Debugger.Break();
                }
            }

            if(debugOptions.EnableDebuggingChildProcesses)
            {
                ProcessHost.EnableDebugging = true;
            }
        }

        public static async ValueTask WaitForDebuggerAsync(string[] args)
        {
            var debugOptions = GetDebugOptions(args);
            if (debugOptions.WaitForDebuggerAttach)
            {
                var currentProcess = Process.GetCurrentProcess();
                Console.Error.WriteLine($"{OutputPrefixes.DebugAttach} waiting to attach to process {currentProcess.ProcessName} ({currentProcess.Id})");
                Console.Error.Flush();
                await AsyncSpinWait.SpinUntil(() => Debugger.IsAttached, timeout: ProcessHost.DebugAttachTimeout).ConfigureAwait(false);

                if (debugOptions.BreakOnDebuggerAttach)
                {
                    Debugger.Break();
                }
            }

            if (debugOptions.EnableDebuggingChildProcesses)
            {
                ProcessHost.EnableDebugging = true;
            }
        }

        /// <summary>
        /// Writes flags in the form that this class and DebugOptionsConfigurer read back, so a
        /// child process gets the same settings.
        /// </summary>
        public static void ConfigureDebugArguments(ProcessArgumentBuilder argumentBuilder, DebugOptions debugOptions)
        {
            if (debugOptions.WaitForDebuggerAttach)
            {
                argumentBuilder.Append(debugOptions.BreakOnDebuggerAttach ? "--debug-brk=true" : "--debug=true");
            }

            if(debugOptions.EnableDebuggingChildProcesses)
            {
                argumentBuilder.Append("--debugChildren=true");
            }
        }
    }
}
