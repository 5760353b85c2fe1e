using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fenreria.Interfaces;
using Fenreria.TreePattern;
using M2.Interfaces.TableControl;
using M2.TableControl;
using Xunit;

// The device stand-ins are one per process (environment, registry, COMn links).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TableDrivers.Tests
{
    /// <summary>
    /// The jobs of a table driver, joined as the program joins them: TableControlCLT, its
    /// TableEnumerator, the driver beside M2.TableControl.dll, and the driver's device stand-in.
    /// Each test plugs in a fresh table with its own serial number.
    /// </summary>
    public abstract class TableDriverTests
    {
        private static int _lastSerial = 5000;
        protected readonly string Serial = (++_lastSerial).ToString();
        protected readonly TableControlCLT Client = new TableControlCLT(new CoreLogicTrunk());

        protected abstract string Model { get; }

        /// <summary>Millimetres per position count, from the controller's mm per step (V34).</summary>
        protected abstract double MMPerCount { get; }

        protected ITInfo[] Enumerate(TableControlCLT client = null) =>
            ((ITableEnumerator)(client ?? Client).GetInterfaceX("TABLE_ENUMERATOR")).Enumerate().ToArray();

        protected ITInfo Find(TableControlCLT client = null) => Enumerate(client).Single(t => t.ModelName == Model);

        protected ITableControl Connect(TableControlCLT client = null)
        {
            var table = new TableControl(client ?? Client, new CoreLogicTrunk());
            table.Connect(Find(client));
            return table;
        }

        [Fact]
        public void EnumeratesAndConnectsTheTable()
        {
            Assert.Equal(Serial, Find().SerialNumber);
            var table = Connect();
            Assert.True(table.IsHardware);
            Assert.Equal(int.Parse(Serial), table.BeamStreamSettings.SerialNumber);
        }

        [Fact]
        public void MovesTheRailAndReadsItBack()
        {
            var rail = Connect().RailControl;
            Assert.Equal(MMPerCount, rail.StepSize, 9);
            rail.Position = 50;
            Assert.InRange(rail.CurrentPosition.Value, 50 - MMPerCount, 50 + MMPerCount);
        }

        [Fact]
        public void StopsTheRail()
        {
            var rail = Connect().RailControl;
            var move = Task.Run(() => { rail.Position = rail.MaxPosition; });
            Assert.True(SpinWait.SpinUntil(() => rail.Status == RailStatus.Moving, 5000));
            rail.Stop();
            move.Wait();
            Assert.True(rail.CurrentPosition < rail.MaxPosition - 10);
        }

        [Fact]
        public void OpensAndClosesTheShutter()
        {
            var shutter = Connect().ShutterControl;
            shutter.OpenShutter(TaskCanceler.None);
            Assert.False(shutter.IsShutterClosed);
            shutter.CloseShutter(TaskCanceler.None);
            Assert.True(shutter.IsShutterClosed);
        }

        [Fact]
        public void SetsTheAttenuationAndReadsItBack()
        {
            var attenuation = Connect().AttenuationControl;
            attenuation.Attenuation = 40;
            Assert.Equal(40, attenuation.Attenuation, 6);
        }

        // Read back by the next start of the program, from the controller.
        [Fact]
        public void WritesTheTableSettingsAndReadsThemBack()
        {
            var settings = Connect().BeamStreamSettings;
            settings.SerialNumber = 4242;
            settings.Version = 7;
            settings.ZFix = 1.5;
            settings.ZLens = 98.5;

            var restarted = new TableControlCLT(new CoreLogicTrunk());
            Assert.Equal("4242", Find(restarted).SerialNumber);
            settings = Connect(restarted).BeamStreamSettings;
            Assert.Equal((7, 1.5, 98.5), (settings.Version, settings.ZFix, settings.ZLens));
        }
    }
}
