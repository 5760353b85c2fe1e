/*
 * Starts the application. It first takes a named single-instance lock, and if another instance
 * holds it, it brings that process's window forward and exits with 2. Otherwise it runs the host
 * under the "MotionUtility" name with the application arguments and info, a ribbon shell with a
 * custom primary hue and orange accent, the WPF and window initializers, the window configurer and
 * the composition source. It returns the host's result code. The default dispatcher scheduler is
 * disposed on every exit path.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvsaLix.Composition;
using EvsaLix.UI.Table;

namespace MotionUtility.UI
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            try
            {
                // The lock stays held for the whole host run and is released when the try block
                // ends, before the finally runs.
                using var singleInstance = new SingleInstanceApplication("Fenreria.MotionUtility.Instance");

                if (!singleInstance.Lock())
                {
                    var thisProcess = Process.GetCurrentProcess();
                    // Picks the first process with the same name other than this one; it is null
                    // if that instance has already exited, so the next call is null-conditional.
                    var process = Process.GetProcessesByName(thisProcess.ProcessName).FirstOrDefault(p => p.Id != thisProcess.Id);
                    process?.BringToFront();
                    // Returns 2 without starting the host; the finally below still runs.
                    return 2;
                }

                var result = await ProcessHost.RunHostAsync(args, "MotionUtility", hostBuilder =>
                {
                    hostBuilder.UseApplicationArguments<EvsaLix.UI.ApplicationArguments>();
                    hostBuilder.UseApplicationInfo<MotionUtility.Composition.MotionUtilityApplicationInfo>();
                    hostBuilder
                        .UseDevExpressToolBarRibbonShell(shellBuilder =>
                        {
                            shellBuilder.DefaultThemeIdentifier = new EvsaLix.UI.Themes.ThemeIdentifier(default, EvsaLix.UI.Themes.PrimaryHue.Custom, EvsaLix.UI.Themes.AccentHue.Orange);
                        }, wpfBuilder =>
                        {
                            wpfBuilder.AddInitializer(new Composition.WpfInitializer());
                            wpfBuilder.AddWindowInitializer(new Composition.WindowInitializer());
                        })
                        .UseWindowAttachment<Composition.WindowConfigurer>()
                        .UseCompositionSource<Composition.MotionUtilityCompositionSource>()
                        .Build()
                        .ConfigureAwait(false);
                }).ConfigureAwait(false);

                return result;
            }
            finally
            {
                // Runs after the early return, after a normal exit and after an exception.
                EvsaLix.Extensions.DispatcherTaskScheduler.DisposeDefaultScheduler();
            }
        }
    }
}
