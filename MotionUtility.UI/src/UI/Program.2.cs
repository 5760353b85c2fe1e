/*
 * Starts the application as a single instance. If another holder of the instance key exists, it
 * brings a process of the same name to the front and exits with code 2. Otherwise it configures
 * and runs the host: application arguments, application info, the ribbon shell with a light grey
 * and deep-orange theme, WPF and window initializers, window attachment and the composition
 * source. The host's own exit code becomes the process's exit code. The finally block disposes the
 * default dispatcher scheduler on every path, including the early return and exceptions, after the
 * instance lock has been disposed.
 */
using System.Threading.Tasks;

using EvsaLix.Application;
using EvsaLix.Composition;
using EvsaLix.Extensions;
using EvsaLix.UI;
using EvsaLix.UI.Shell.Composition;
using EvsaLix.UI.Themes;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Diagnostics;

using MotionUtility.Composition;
using MotionUtility.UI.Composition;

namespace MotionUtility.UI
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            try
            {
                using (var singleInstance = new SingleInstanceApplication("Fenreria.MotionUtility.Instance", false))
                {
                    // Is another process running with the same key?
                    if (!singleInstance.Lock())
                    {
                        var thisProcess = Process.GetCurrentProcess();
                        // The current process is excluded by its id. If no other process has the
                        // same name, other is null, nothing is raised, and exit code 2 is still
                        // returned.
                        var other = Process.GetProcessesByName(thisProcess.ProcessName).FirstOrDefault(p => p.Id != thisProcess.Id);
                        other?.BringToFront();
                        return 2;
                    }

                    // The value returned by the host is passed straight back as the exit code at
                    // the end of the using block.
                    int x = await ProcessHost.RunHostAsync(
                    args, "MotionUtility",
                    hostBuilder =>
                     {
                         hostBuilder.UseApplicationArguments<ApplicationArguments>();
                         hostBuilder.UseApplicationInfo<MotionUtilityApplicationInfo>();
                         hostBuilder
                             .UseDevExpressToolBarRibbonShell(xaml =>
                             {
                                 xaml.DefaultThemeIdentifier = new ThemeIdentifier(PaperStyle.Light, PrimaryHue.Grey, AccentHue.DeepOrange);
                             },
                                 options =>
                                 {
                                     options.AddInitializer(new WpfInitializer());
                                     options.AddWindowInitializer(new WindowInitializer());
                                 })
                             .UseWindowAttachment<WindowConfigurer>()
                             .UseCompositionSource<MotionUtilityCompositionSource>()
                             .Build()
                             .ConfigureAwait(false);
                     }).ConfigureAwait(false);

                    return x;
                }
            }
            finally
            {
                // This runs after the using block has disposed the single-instance object, whether
                // Main returned 2, returned the host code or threw.
                DispatcherTaskScheduler.DisposeDefaultScheduler();
            }
        }
    }
}
