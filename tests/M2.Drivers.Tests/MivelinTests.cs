using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using M2.Interfaces.TableControl;
using M2.TableControl;
using Microsoft.Win32;
using Xunit;

namespace TableDrivers.Tests
{
    /// <summary>
    /// The Mivelin driver over the serial device stand-in (stubs/Mivelin) on a pseudo-terminal.
    /// Needs the process started with LD_PRELOAD=&lt;output&gt;/libptymodem.so (see ptymodem.c).
    /// </summary>
    public class MivelinTests : TableDriverTests, IDisposable
    {
        private const string UsbKey = @"SYSTEM\CurrentControlSet\Enum\USB\VID_0BD3&PID_BE50";
        private readonly List<Process> _devices = new List<Process>();

        protected override string Model => "BMSQ-2";

        // VR 34 = 234375: 0.000234375 mm per step, 4 steps a count.
        protected override double MMPerCount => 0.0009375;

        public MivelinTests() => Plug("COM7", Serial, Model);

        // Mono's SerialPort opens the port name as a path: the stand-in links COMn in the working
        // folder to its pseudo-terminal, and the registry names the port as Windows would.
        private void Plug(string port, string serial, string model)
        {
            Environment.CurrentDirectory = Path.GetDirectoryName(GetType().Assembly.Location);
            var device = Process.Start(new ProcessStartInfo(Path.GetFullPath("mivelin"), $"{port} {serial} {model}")
                { UseShellExecute = false, RedirectStandardOutput = true });
            _devices.Add(device);
            device.StandardOutput.ReadLine();
            Registry.LocalMachine.CreateSubKey($@"{UsbKey}\{port}\Device Parameters").SetValue("PortName", port);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(UsbKey, false);
            _devices.ForEach(d => d.Kill());
        }

        [Fact]
        public void SkipsAPortWhoseDeviceIsNoMivelinController()
        {
            Plug("COM8", "1", "XYZ");
            Assert.Single(Enumerate(), t => t.DLLname == "M2.Table.Mivelin.dll");
        }

        // The stand-in's rail is 100000 steps long, its attenuator 2000.
        [Fact]
        public void ReportsTheRailAtItsLimit()
        {
            var rail = (IMotorControllerRailAPI)((TableControl)Connect()).GetInterfaceX("TABLE_CONTROL_API");
            Assert.False(rail.IsLimitX);
            rail.GotoPlusLimitX();
            rail.WaitMovingX(5000);
            Assert.True(rail.IsLimitX);
        }
    }
}
