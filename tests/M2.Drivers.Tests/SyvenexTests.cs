using System;
using System.Data;
using System.Threading;
using Fenreria.Interfaces;
using Fenreria.TreePattern;
using M2.Interfaces.TableControl;
using M2.Shared;
using M2.TableControl;
using Microsoft.Win32;
using Xunit;

namespace TableDrivers.Tests
{
    /// <summary>
    /// The Syvenex driver over the PerformaxCom stand-in, whose devices PERFORMAX_DEVICES lists.
    /// </summary>
    public class SyvenexTests : TableDriverTests
    {
        protected override string Model => "PMX-2ED-SA";

        // V34 = 375: 0.00375 mm per step, 4 steps a count.
        protected override double MMPerCount => 0.015;

        public SyvenexTests() => Plug(Serial);

        private static void Plug(string devices) => Environment.SetEnvironmentVariable("PERFORMAX_DEVICES", devices);

        [Fact]
        public void FallsBackToTheManualTableWhenTheDeviceIsGone()
        {
            var select = (ITableSelectConnect)Client.GetInterfaceX("HARDWARE");
            select.Connect(Find());
            Assert.True(select.HardwareDetected);
            Plug("");
            Assert.True(SpinWait.SpinUntil(() => !select.HardwareDetected, 5000));
            Assert.Equal(TInfo.Manual, select.CurrentTable);
        }

        // After a "?" reply the driver flushes the stale bytes and sends the command again.
        [Fact]
        public void SendsACommandAgainAfterAnErrorReply()
        {
            var shutter = Connect().ShutterControl;
            Environment.SetEnvironmentVariable("PERFORMAX_REJECT", "DO1=0");
            shutter.OpenShutter(TaskCanceler.None);
            Assert.False(shutter.IsShutterClosed);
        }

        // The step is kept as the controller stores it, in 100000ths of a millimetre.
        [Fact]
        public void KeepsTheStepAsSet()
        {
            var table = Connect();
            table.BeamStreamSettings.MMStep = 0.00375;
            Assert.Equal(MMPerCount, table.RailControl.StepSize, 9);
        }

        // Revision 0: the variables were never set; defaults are written only where the machine
        // allows it.
        [Fact]
        public void InitializesABlankControllerOnlyWhenTheMachineAllowsIt()
        {
            Plug(Serial + ":0");
            var table = new TableControl(Client, new CoreLogicTrunk());
            var info = Find();
            Assert.Throws<DataException>(() => table.Connect(info));
            try
            {
                Registry.LocalMachine.CreateSubKey(@"Software\Fenreria\BeamSquared").SetValue("InitializeControllerVariables", 1);
                table.Connect(info);
                Assert.Equal(123456789, table.BeamStreamSettings.SerialNumber);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\Fenreria\BeamSquared", false);
            }
        }
    }
}
