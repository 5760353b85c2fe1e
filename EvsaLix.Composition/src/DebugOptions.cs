/*
 * Holds the three debugger flags parsed from arguments or configuration.
 */
namespace EvsaLix.Composition
{
    public class DebugOptions
    {
        public bool WaitForDebuggerAttach { get; set; }

        public bool BreakOnDebuggerAttach { get; set; }

        public bool EnableDebuggingChildProcesses { get; set; }
    }
}
