/*
 * Each test starts the MotionUtility host on the devices named in PERFORMAX_DEVICES and waits
 * until Probe hands over the composed service provider. It then resolves the ribbon view models
 * and runs its body against services looked up by type. RunHost always stops the application
 * afterwards, expects exit code 0 and disconnects the table, even when the body fails. Until polls
 * a condition and Press waits for a command to be enabled, so the checks allow for the rail,
 * shutter and attenuator moving asynchronously. Probe.Started is a single static shared by every
 * run and is replaced at the start of each one.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvsaLix;
using EvsaLix.Composition;
using EvsaLix.Configuration;
using M2.Interfaces.TableControl;
using Microsoft.Extensions.Hosting;
using Mono.Unix;
using Mono.Unix.Native;
using MotionUtility.UI;
using MotionUtility.UI.ViewModels;
using Xunit;

namespace MotionUtility.Tests
{
    /// <summary>
    /// The host as Program.Main configures it, without the WPF shell, on the simulated Syvenex
    /// table (stubs/PerformaxCom, devices from PERFORMAX_DEVICES).
    /// </summary>
    public class MotionUtilityTests
    {
        private static async Task RunHost(string devices, Func<Func<Type, object>, Task> body)
        {
            // Set before the host starts, so the table found at start-up is the one this test
            // names; an empty string gives a run with no table, which
            // StatusTellsWhenNoTableIsFound relies on.
            Environment.SetEnvironmentVariable("PERFORMAX_DEVICES", devices);
            // A fresh source for each run is needed because SetResult throws on a source that has
            // already completed; Probe.StartAsync completes it.
            Probe.Started = new TaskCompletionSource<IServiceProvider>();
            // Looked up by name in the assembly that declares ITableController.
            var source = typeof(ITableController).Assembly.GetType("MotionUtility.UI.Composition.MotionUtilityCompositionSource");
            // The returned task completes with the host's exit code once the host ends; it keeps
            // running while the test waits on the probe.
            var run = ProcessHost.RunHostAsync(new string[0], "MotionUtility", hostBuilder =>
            {
                hostBuilder.UseApplicationArguments<EvsaLix.UI.ApplicationArguments>();
                hostBuilder.UseApplicationInfo<MotionUtility.Composition.MotionUtilityApplicationInfo>();
                // The source is internal: UseCompositionSource<MotionUtilityCompositionSource>().
                typeof(CompositionHostBuilderExtensions).GetMethod("UseCompositionSource").MakeGenericMethod(source).Invoke(null, new object[] { hostBuilder });
                hostBuilder.UseAssemblyFinder(AssemblyFinder.Default).UseBackgroundRunner<Probe>();
            });
            // Whichever finishes first decides: if the host ends before Probe starts, start-up
            // failed and its exit code goes into the exception (a host returning 1 gives "host
            // ended: 1"); otherwise the provider from Probe is used.
            var services = await Task.WhenAny(run, Probe.Started.Task) == run ? throw new Exception("host ended: " + run.Result) : Probe.Started.Task.Result;
            // Taken before the body runs, so the finally block can still disconnect it when the
            // body fails.
            var table = (ITableControl)services.GetService(typeof(ITableControl));
            // The ribbon's view models exist from the start, as the UI loader makes them, and their
            // first values come from the table before a user could press anything.
            foreach (var viewModel in new[] { typeof(RailControlViewModel), typeof(AttenuationControlViewModel), typeof(ShutterControlViewModel) })
                services.GetService(viewModel);
            // A fixed half-second pause lets those first reads settle; the bodies do not otherwise
            // wait for them.
            await Task.Delay(500);
            try
            {
                await body(services.GetService);
            }
            finally
            {
                ((IHostApplicationLifetime)services.GetService(typeof(IHostApplicationLifetime))).StopApplication();
                // Stopping the application lets the run task complete; an exit code other than 0
                // fails the test even when the body passed.
                Assert.Equal(0, await run);
                // Ends the table's device watch and the connection runner's loop with it.
                table.Connect(null);
            }
        }

        /// <summary>
        /// Polls at most 200 times, 100 ms apart (about 20 s), then checks once more, so a
        /// condition met during the last wait still passes; CallerLineNumber supplies the calling
        /// line, which names the failed condition.
        /// </summary>
        private static async Task Until(Func<bool> condition, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            for (int i = 0; i < 200 && !condition(); i++)
                await Task.Delay(100);
            Assert.True(condition(), "condition of line " + line);
        }

        // As a user would: a button is pressed once it is enabled.
        private static async Task Press(ReactiveUI.ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> command)
        {
            // FirstAsync completes on the first true value from CanExecute, so a command that is
            // disabled during a move runs only once it is enabled again.
            await command.CanExecute.FirstAsync(canExecute => canExecute);
            await command.Execute();
        }

        [Fact]
        public Task RailCommandsMoveTheRail() => RunHost("5001", async get =>
        {
            var table = (ITableController)get(typeof(ITableController));
            var rail = (RailControlViewModel)get(typeof(RailControlViewModel));
            // True only when the controller reports stopped and both the controller and the view
            // model are within 0.02 mm of the target; for 123.45, any position from 123.43 to
            // 123.47 on both passes.
            Func<double, Func<bool>> at = mm => () => table.IsStopped && Math.Abs(table.RailPosition - mm) < 0.02 && Math.Abs(rail.RailPosition - mm) < 0.02;

            await Until(() => rail.IsRailStopped);
            await Press(rail.RailMaxCommand);
            await Until(at(table.RailMaximum));
            // The step used by the step commands: a step back after the max move is expected at
            // RailMaximum − 10, and a step forward after the min move at RailMinimum + 10.
            rail.CustomStepSize = 10;
            await Press(rail.RailStepBackCommand);
            await Until(at(table.RailMaximum - 10));
            await Press(rail.RailMinCommand);
            await Until(at(table.RailMinimum));
            await Press(rail.RailStepForwardCommand);
            await Until(at(table.RailMinimum + 10));
            rail.RailPosition = 123.45;
            await Until(at(123.45));

            // A move to the maximum is started and then stopped; the check only needs it to stop
            // more than 1 mm short of the maximum.
            rail.RailPosition = table.RailMaximum;
            await Until(() => !table.IsStopped);
            await Press(rail.RailStopCommand);
            await Until(() => table.IsStopped && table.RailPosition < table.RailMaximum - 1);
        });

        [Fact]
        public Task ShutterToggles() => RunHost("5001", async get =>
        {
            var shutter = (ShutterControlViewModel)get(typeof(ShutterControlViewModel));
            var control = (IShutterControl)get(typeof(IShutterControl));
            Assert.False(shutter.ShutterIsOpen);

            // Execute is awaited directly and checked at once, so the toggle must have reached
            // IShutterControl by the time the command completes.
            await shutter.ToggleShutterCommand.Execute();
            Assert.True(shutter.ShutterIsOpen);
            Assert.False(control.IsShutterClosed);
            await shutter.ToggleShutterCommand.Execute();
            Assert.False(shutter.ShutterIsOpen);
            Assert.True(control.IsShutterClosed);
        });

        [Fact]
        public Task AttenuationStepsAndTakesATypedPercentage() => RunHost("5001", async get =>
        {
            var table = (ITableController)get(typeof(ITableController));
            var attenuation = (AttenuationControlViewModel)get(typeof(AttenuationControlViewModel));
            // As a user would: the controls are enabled again once a move has ended.
            await Until(() => Math.Abs(attenuation.CurrentAttenuation - table.Attenuation) < 0.1 && attenuation.IsAttenuationAllowed);
            // Read only after the view model has caught up; each step is then expected to be 5
            // from it, so a start of 40 goes to 45 and back to 40.
            var start = table.Attenuation;

            await attenuation.AttenuationStepForwardCommand.Execute();
            await Until(() => Math.Abs(table.Attenuation - (start + 5)) < 0.1 && attenuation.IsAttenuationAllowed);
            await attenuation.AttenuationStepBackCommand.Execute();
            await Until(() => Math.Abs(table.Attenuation - start) < 0.1 && attenuation.IsAttenuationAllowed);
            // Setting the value on the view model moves the table without any command.
            attenuation.CurrentAttenuation = 62;
            await Until(() => Math.Abs(table.Attenuation - 62) < 0.1);
        });

        [Fact]
        public Task ANewAttenuationViewLeavesTheTablesAttenuation() => RunHost("5001", async get =>
        {
            var table = (ITableController)get(typeof(ITableController));
            table.Attenuation = 40;
            // Built directly rather than taken from the services, so it is a second view over the
            // same table.
            var attenuation = new AttenuationControlViewModel(table);
            await Until(() => Math.Abs(attenuation.CurrentAttenuation - 40) < 0.1);
            // Gives a write back from the new view model time to happen; the check compares at
            // zero decimal places.
            await Task.Delay(500);
            Assert.Equal(40, table.Attenuation, 0);
        });

        // An attenuator whose moves time out, as AttenuationControlHardware reports it.
        private sealed class FailingAttenuation : M2.Shared.AttenuationControl
        {
            /// <summary>
            /// Counts write attempts, each of which throws.
            /// </summary>
            public int Writes;

            public override double Attenuation
            {
                get => 0;
                set { Writes++; throw new AttenuationException("The attenuation command did not respond."); }
            }
        }

        [Fact]
        public Task AFailedAttenuationWriteLeavesTheProgramRunning() => RunHost("5001", async get =>
        {
            var failing = new FailingAttenuation();
            // The failing attenuator is joined with the host's connection, rail and settings; the
            // controller is disposed at the end of the block.
            using (var table = new MotionUtility.UI.Table.TableController((ITableSelectConnect)get(typeof(ITableSelectConnect)), failing,
                (IRailControl)get(typeof(IRailControl)), (IBeamStreamSettings)get(typeof(IBeamStreamSettings))))
            {
                // The initializer sets 50 right after construction, which is the first write;
                // setting 60 must still reach the attenuator after that write failed.
                var attenuation = new AttenuationControlViewModel(table) { CurrentAttenuation = 50 };
                await Until(() => failing.Writes == 1);
                attenuation.CurrentAttenuation = 60;
                await Until(() => failing.Writes == 2);
            }
        });

        [Fact]
        public Task StatusShowsTheConnectedTable() => RunHost("5001", async get =>
        {
            ((ITableController)get(typeof(ITableController))).ZFix = 12.5;
            var status = (ConnectedTableViewModel)get(typeof(ConnectedTableViewModel));
            // The serial number shown is the device listed by RunHost.
            Assert.Equal("BeamSquared: #5001", status.SerialNumber);
            Assert.Equal("Version: 2", status.Version);
            Assert.Equal("ZFix: 12.5", status.ZFix);
        });

        [Fact]
        public Task StatusTellsWhenNoTableIsFound() => RunHost("", async get =>
        {
            var status = (ConnectedTableViewModel)get(typeof(ConnectedTableViewModel));
            Assert.StartsWith("Table not found!", status.SerialNumber);
        });

        [Fact]
        public Task DisconnectsWhenM2UIStarts() => RunHost("5001", async get =>
        {
            var table = (ITableControl)get(typeof(ITableControl));
            Assert.True(table.IsHardware);
            // A copy of a native program named M2.UI is seen under that process name. Under Mono,
            // CloseMainWindow sends this process SIGTERM, which the test catches.
            string exe = Path.Combine(Path.GetTempPath(), "M2.UI");
            File.Copy("/bin/sleep", exe, true);
            // Registered before M2.UI starts, so the SIGTERM is held by this handler.
            using (var closeWindow = new UnixSignal(Signum.SIGTERM))
            using (var m2ui = Process.Start(exe, "30"))
            {
                try
                {
                    // Passes only once the table has dropped its hardware and the signal has
                    // arrived.
                    await Until(() => !table.IsHardware && closeWindow.IsSet);
                }
                finally
                {
                    // Killed and waited for in every case, since the copy otherwise keeps running
                    // for its 30-second argument.
                    m2ui.Kill();
                    m2ui.WaitForExit();
                }
            }
        });

        [Fact]
        public Task UnpluggingTheTableFallsBackToManualAndHidesTheControls() => RunHost("5001", async get =>
        {
            var table = (ITableControl)get(typeof(ITableControl));
            var rail = (RailControlViewModel)get(typeof(RailControlViewModel));
            Assert.True(rail.IsVisible);

            // Clearing the list while the host runs takes the device away; the table falls back
            // and the rail view hides.
            Environment.SetEnvironmentVariable("PERFORMAX_DEVICES", "");
            await Until(() => !table.IsHardware && !rail.IsVisible);
        });

        /// <summary>
        /// Hands the composed services to the test once the host has started.
        /// </summary>
        public sealed class Probe : IBackgroundRunner
        {
            /// <summary>
            /// Static so that RunHost can wait on it before the host constructs Probe.
            /// </summary>
            public static TaskCompletionSource<IServiceProvider> Started;
            private readonly IServiceProvider _services;

            public Probe(IServiceProvider services) => _services = services;

            public Sequence Sequence => Sequence.Last;

            public Task StartAsync(IProgressChangeHandler progressChangeHandler, CancellationToken cancellationToken)
            {
                // Completes RunHost's wait on the probe with the composed services.
                Started.SetResult(_services);
                return Task.CompletedTask;
            }

            public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
        }
    }
}
