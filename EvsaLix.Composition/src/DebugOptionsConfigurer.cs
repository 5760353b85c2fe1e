/*
 * Fills DebugOptions from the configuration keys debug-brk, debug and debugChildren, and an absent
 * key reads as false. Break is read first because it is the default for debug: debug-brk=true
 * alone also enables waiting, unless debug is set explicitly.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;

namespace EvsaLix.Composition
{
    public class DebugOptionsConfigurer : IConfigureOptions<DebugOptions>
    {
        private readonly IConfiguration _configuration;
        public DebugOptionsConfigurer(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public void Configure(DebugOptions options)
        {
            options.BreakOnDebuggerAttach = _configuration.GetValue<bool>("debug-brk", false);
            options.WaitForDebuggerAttach = _configuration.GetValue<bool>("debug", options.BreakOnDebuggerAttach);
            options.EnableDebuggingChildProcesses = _configuration.GetValue<bool>("debugChildren", false);
        }
    }
}
