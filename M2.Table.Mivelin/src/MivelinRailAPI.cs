/*
 * Drives a USB-serial controller for a rail, an attenuator and a shutter through MivelinPort.
 * Enumerate finds candidate COM ports from USB registry entries that match fixed vendor and
 * product IDs, then probes each one with an instrument-info command. Connect opens the chosen
 * port, reads the numbered controller variables (seeding them if the controller is blank),
 * calibrates both axes, and starts a background thread that disconnects once the port is no longer
 * listed. Rail millimetres are converted to controller steps using the step size (MMStep × 4), the
 * fixture distance and an offset captured at calibration. The attenuator maps 0–100 linearly onto
 * its measured step count.
 */
using M2.Interfaces.TableControl;
using M2.Shared;
using Microsoft.Win32;
using Fenreria.Shared.Routers;
using Fenreria.TreePattern.Interfaces;
using Fenreria.Shared;
using Fenreria.TreePattern;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using EvsaLix.Diagnostics;
using System.Threading;
using System.Linq;

namespace M2.Table.Mivelin
{
    public class MivelinRailAPI : IMotorControllerCombinedAPI, ICallbackCopyable, ISupportServerChange
    {
        #region Constructor / Destructor / Fields / Properties

        /// <summary>
        /// These defaults are written only when the table revision variable reads 0; see
        /// InitializeControllerVariables.
        /// </summary>
        private const int INITIAL_PROGRAM_VERSION = 0;
        private const int INITIAL_VERSION = 3;
        private const int INITIAL_SERIAL_NUMBER = 123456789;
        private const double INITIAL_MM_STEP = 0.000234375;
        private const double INITIAL_Z_FIXTURE = 0;
        private const double INITIAL_Z_LENS = 102.49;

        /// <summary>
        /// After calibration the rail is kept 1 mm in from its minus end, and a further 5 mm is
        /// held back from its far end.
        /// </summary>
        private const double INSET_XMIN_MM = 1;
        private const double INSET_XMAX_MM = 5;

        /// <summary>
        /// Written to variable 35 on every connect that gets through calibration.
        /// </summary>
        private const int CURRENT_PROGRAM_VERSION = 7;

        //items for Fenreria MM DLL interface
        private int _serialNumber;
        /// <summary>
        /// Cached copy of variable 32, exposed as Version. A value of 0 marks a blank controller
        /// during Connect.
        /// </summary>
        private int _tableRev;
        /// <summary>
        /// Rail length in controller steps, read with RL after rail calibration. It is also the
        /// target of GotoPlusLimitX and the value IsLimitX compares against.
        /// </summary>
        private int _railSteps;
        /// <summary>
        /// Full attenuator travel in steps, read with AL. PositionY and GoToY scale between 0–100
        /// and steps with it.
        /// </summary>
        private int _attenuationSteps;
        private int _cameraModel;
        private int _cameraSerialNumber;
        /// <summary>
        /// Millimetre correction that mmFromSteps adds and stepsFromMM subtracts. Only the
        /// PositionX setter changes it.
        /// </summary>
        private double _railOffset;
        /// <summary>
        /// Variable 34 holds MMStep scaled by 1e9 as an integer; for example, the initial
        /// 0.000234375 is stored as 234375.
        /// </summary>
        private const double MM_STEP_MULTIPLIER = 1000000000;
        /// <summary>
        /// The Z distances are stored in variables 40 and 41 scaled by 100000; for example, 102.49
        /// is stored as 10249000.
        /// </summary>
        private const double UINT_MULTIPLIER = 100000.0;

        private double _mmStep = INITIAL_MM_STEP;
        private double _zFix;
        private double _zLens;

        private Thread _controllerThread;
        /// <summary>
        /// The watcher loop runs while this flag is true. Disconnect clears it and also uses it to
        /// tell whether a live connection still exists.
        /// </summary>
        private bool _controllerCheck;
        private readonly IAppLogger _logSendRecv;
        private readonly IAppLogger _logger;
        private int _programVersion;
        private readonly RailHomingStatistics _railHomingStatistics;

        /// <summary>
        /// Combined into the device-key pattern that EnumeratePorts matches in the USB registry
        /// tree.
        /// </summary>
        private const string VID = "0BD3";
        private const string PID = "BE50";


        /// <summary>
        /// Command mnemonics sent after the "$" prefix that MivelinPort adds. "VR n" reads variable
        /// n and "VR n v" writes it.
        /// </summary>
        private const string CMD_VARIABLE = "VR";
        private const string CMD_INSTRUMENT_INFO = "II";
        private const string CMD_RAIL_CALIBRATE = "RC";
        private const string CMD_RAIL_LENGTH = "RL";
        private const string CMD_RAIL_POSITION = "RP";
        private const string CMD_RAIL_STOP = "RS";
        private const string CMD_IS_RAIL_MOVING = "RM";
        private const string CMD_ATTENUATOR_CALIBRATE = "AC";
        private const string CMD_ATTENUATOR_LENGTH = "AL";
        private const string CMD_ATTENUATOR_POSITION = "AP";
        private const string CMD_ATTENUATOR_STOP = "AS";
        private const string CMD_IS_ATTENUATOR_MOVING = "AM";
        private const string CMD_SHUTTER_STATE = "SH";
        private const string CMD_RESET = "RE";

        /// <summary>
        /// If building the send/receive logger fails, _logSendRecv stays null, which is why it is
        /// always used through "?.". The main logger is not guarded, so a failure there propagates
        /// out of the constructor.
        /// </summary>
        public MivelinRailAPI()
        {
            try
            {
                _logSendRecv = SerilogFactory.BuildLogger
                        (
                        "MivelinRail",
                        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Fenreria", "MivelinRail", "Logs", "MivelinRailSendRecv", "{LogName}-Log.txt"),
                        "[{Timestamp:yyyyMMdd:HH:mm:ss.fff}][{Level}][{ProcessId:D5}][{ThreadId:D4}][{SourceContext}] {Message}{NewLine}{Exception}",
                        10485760,
                        15,
                        false,
                        AppLogLevel.Debug
                        ).CreateLogger("MivelinRailSendRecv");
            }
            catch
            {
                //Eat logging init exceptions so that peripheral works
            }

            _logger = SerilogFactory.BuildLogger
                        (
                        "MivelinRail",
                        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Fenreria", "MivelinRail", "Logs", "MivelinRail", "{LogName}-Log.txt"),
                        "[{Timestamp:yyyyMMdd:HH:mm:ss.fff}][{Level}][{ProcessId:D5}][{ThreadId:D4}][{SourceContext}] {Message}{NewLine}{Exception}",
                        10485760,
                        15,
                        false,
                        AppLogLevel.Debug
                        ).CreateLogger("MivelinRail");


            // The statistics object is given GetVariable and SetVariable, so it reads and writes
            // controller variables over whatever port is current at the time.
            _railHomingStatistics = new RailHomingStatistics(GetVariable, SetVariable);
        }

        #endregion Constructor / Destructor / Fields / Properties
        #region ISupportServerChange

        private readonly ServerChangeCollection<IMotorControllerChange> _motorControllerChangeCallbacks = new ServerChangeCollection<IMotorControllerChange>();
        private readonly ServerChangeCollection<IBeamStreamSettingsChange> _beamStreamSettingsChangeCallbacks = new ServerChangeCollection<IBeamStreamSettingsChange>();

        /// <summary>
        /// A switch takes its first matching case, so a callback that implements both interfaces is
        /// registered only for motor-controller changes.
        /// </summary>
        public bool AddCallback(IServerChange callback)
        {
            switch (callback)
            {
                case IMotorControllerChange cb:
                    return _motorControllerChangeCallbacks.AddCallback(cb);
                case IBeamStreamSettingsChange cb:
                    return _beamStreamSettingsChangeCallbacks.AddCallback(cb);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Follows the same matching order as AddCallback, so a dual-interface callback is removed
        /// from the motor-controller collection only.
        /// </summary>
        public bool RemoveCallback(IServerChange callback)
        {
            switch (callback)
            {
                case IMotorControllerChange cb:
                    return _motorControllerChangeCallbacks.RemoveCallback(cb);
                case IBeamStreamSettingsChange cb:
                    return _beamStreamSettingsChangeCallbacks.RemoveCallback(cb);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Fires the notification for each interface the callback implements (both, if it
        /// implements both), without registering it.
        /// </summary>
        public void EventRefresh(IServerChange callback)
        {
            callback.TryAs<IMotorControllerChange>(cb => cb.MotorControllerChanged(this));
            callback.TryAs<IBeamStreamSettingsChange>(cb => cb.ZLChanged(this));
        }

        #endregion ISupportServerChange

        #region ITableControlAPI
        /// <summary>
        /// Each candidate port is opened with a 1-second read timeout. Only replies starting with
        /// "BMSQ" count as a match. The model name is the first space-separated token, and the
        /// serial number is the raw reply to variable 33, which is null if that read failed. Only
        /// IOException is caught here, so any other exception from opening or probing a port leaves
        /// Enumerate.
        /// </summary>
        public IList<ITInfo> Enumerate()
        {
            List<ITInfo> foundT = new List<ITInfo>();
            string dllName = Path.GetFileName(Assembly.GetExecutingAssembly().Location);
            List<string> ports = EnumeratePorts(VID, PID);
            foreach (var port in ports)
            {
                try
                {
                    MivelinPort oPort = new MivelinPort(port, _logSendRecv);
                    oPort.SetReadTimeout(1000);

                    // this allows us to be sure this is the correct port.
                    string rsp;
                    oPort.SendData(CMD_INSTRUMENT_INFO, out rsp);

                    if (rsp != null && rsp.StartsWith("BMSQ"))
                    {
                        // Get the serial number from Beam Squared (last thing to check)
                        string[] split = rsp.Split(' ');
                        string modelName = split[0];

                        string response;
                        oPort.SendData(string.Format("{0} {1}", CMD_VARIABLE, 33), out response);

                        MivelinTInfo otInfo = new MivelinTInfo(modelName, dllName, response, port);
                        foundT.Add(otInfo);
                    }

                    oPort.Disconnect();
                }
                catch (IOException e)
                {
                    _logger.Error("MivelinRailAPI Error while enumerating: " + e.Message);
                }
            }
            return foundT;
        }

        /// <summary>
        /// Walks HKLM\SYSTEM\CurrentControlSet\Enum\USB. Device keys are matched case-insensitively
        /// against "VID_&lt;vid&gt;", any single character, then "PID_&lt;pid&gt;". For each
        /// instance subkey, the PortName under "Device Parameters" is kept if it starts with COM.
        /// </summary>
        private List<string> EnumeratePorts(string vid, string pid)
        {
            string sDeviceMatch = string.Format(@"^VID_" + vid + ".PID_" + pid);
            Regex regexDeviceMatch = new Regex(sDeviceMatch, RegexOptions.IgnoreCase);
            List<string> Ports = new List<string>();

            Regex regexPorts = new Regex(@"^COM", RegexOptions.IgnoreCase);


            RegistryKey lmKey = Registry.LocalMachine;
            RegistryKey root = lmKey.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\USB");

            foreach (string sDevice in root.GetSubKeyNames())
            {
                if (regexDeviceMatch.Match(sDevice).Success)
                {
                    RegistryKey subDevice = root.OpenSubKey(sDevice);
                    foreach (string sSerialNumber in subDevice.GetSubKeyNames())
                    {
                        RegistryKey temp = subDevice.OpenSubKey(sSerialNumber);
                        RegistryKey key = temp.OpenSubKey("Device Parameters");
                        string sValue = (string)key.GetValue("PortName");
                        if (regexPorts.Match(sValue).Success)
                            Ports.Add(sValue);
                    }
                }
            }
            return Ports;
        }

        /// <summary>
        /// Returns false when the info is not a MivelinTInfo or the port cannot be opened.
        /// Variables 32 and 35 are read before anything else so that a blank controller can be
        /// seeded. InitializeTable then calibrates and may throw. Only after that are the program
        /// version stamped, the serial and camera variables read, and the watcher thread started.
        /// </summary>
        public bool Connect(ITInfo tInfo)
        {
            MivelinTInfo oTInfo = tInfo as MivelinTInfo;

            if (oTInfo == null)
            {
                return false;
            }

            try
            {
                _comPort = new MivelinPort(oTInfo.ComPort, _logSendRecv);
                _comPort.SetReadTimeout(1000);
            }
            catch (Exception e)
            {
                _logger.Error("MivelinRailAPI: Error opening serial port failed: " + e.Message);
                return false;
            }

            // A controller that does not answer gives up each read after 1000 ms.
            _tableRev = GetVariable(32);
            _programVersion = GetVariable(35);

            // If we have a true 0 table "version", the controller is blank.
            if (_tableRev == 0)
            {
                InitializeControllerVariables();
            }

            // Stops the connect before calibration if the port is no longer open.
            if (_comPort.IsConnected == false)
            {
                return false;
            }

            InitializeTable();

            ProgramVersion = CURRENT_PROGRAM_VERSION;

            _serialNumber = GetVariable(33);
            _cameraModel = GetVariable(50);
            _cameraSerialNumber = GetVariable(51);

            _controllerCheck = true;
            // The thread is a background thread so that it does not keep the process alive.
            _controllerThread = new Thread(ControllerCheck) {IsBackground = true};
            _controllerThread.Start();

            return true;
        }

        /// <summary>
        /// Setting Shutter to false sends state 1. Variables 34, 41 and 40 are then loaded into the
        /// cached step size and Z distances before both axes are calibrated.
        /// </summary>
        private void InitializeTable()
        {
            _logger?.Verbose("MivelinRailAPI::InitializeTable()");

            Shutter = false;

            // Read in the 32 bit variables first
            double s = GetVariable(34) / MM_STEP_MULTIPLIER;
            _mmStep = s > 0 ? s : _mmStep;
            _zFix = GetVariable(41) / UINT_MULTIPLIER;
            _zLens = GetVariable(40) / UINT_MULTIPLIER;

            try
            {
                CalibrateAll();
            }
            catch (AggregateException ex)
            {
                Abort();
                throw ex.InnerException ?? new RailCalibrationException("An unknown error caused the rail calibration to fail.");
            }
        }

        /// <summary>
        /// Each property setter writes its own variable, so this seeds a blank controller and also
        /// updates the cached fields to the defaults.
        /// </summary>
        private void InitializeControllerVariables()
        {            
            _logSendRecv?.Verbose("MivelinRailAPI::InitializeVariables()");

            ProgramVersion = INITIAL_PROGRAM_VERSION;
            Version = INITIAL_VERSION;
            SerialNumber = INITIAL_SERIAL_NUMBER;
            MMStep = INITIAL_MM_STEP;
            ZFix = INITIAL_Z_FIXTURE;
            ZLens = INITIAL_Z_LENS;
            RailHomingStatistics.ResetHomingStatistics();
        }

        /// <summary>
        /// Polls once a second. If the port has been dropped, or its name is no longer among the
        /// registry-listed ports, it calls Disconnect(false); joining here would make the thread
        /// wait on itself. Disconnect clears _controllerCheck, which ends the loop. Exceptions are
        /// logged and polling continues.
        /// </summary>
        private void ControllerCheck()
        {
            var threadId = Thread.CurrentThread.ManagedThreadId;
            _logSendRecv?.Verbose($"MivelinRailAPI::ControllerCheck() - " + threadId);
            while (_controllerCheck)
            {
                try
                {
                    Thread.Sleep(1000);

                    if ((_comPort == null || !EnumeratePorts(VID, PID).Contains(_comPort.Name)))
                    {
                        Disconnect(false);
                    }
                }
                catch (Exception e)
                {
                    _logSendRecv?.Verbose(e, "Mivelin controller existence check failure");
                }
                _logSendRecv?.Verbose($"MivelinRailAPI::ControllerCheck() - " + threadId + " - end");
            }
        }

        #endregion ITableControlAPI

        #region IMotorControllerAPI

        /// <summary>
        /// Public callers wait for the watcher thread to finish.
        /// </summary>
        public bool Disconnect() => Disconnect(true);

        /// <summary>
        /// Returns false when no port exists, and true without doing anything when the watcher has
        /// already stopped. Otherwise it clears the watcher flag, closes the port, drops _comPort,
        /// optionally joins the thread, and notifies motor-controller subscribers. The result is
        /// whatever closing the port returned.
        /// </summary>
        private bool Disconnect(bool waitForThread)
        {
            if (_comPort == null)
            {
                return false;
            }

            if (!_controllerCheck)
            {
                return true;
            }

            _controllerCheck = false;
            var result = false;

            result = _comPort.Disconnect();
            
            // Make sure we aren't locking anything up.
            _comPort = null;

            if (waitForThread)
            {
                // The join can wait up to the watcher's current 1-second sleep before its loop
                // sees the cleared flag.
                _controllerThread.Join();
            }

            _motorControllerChangeCallbacks.CallAll(cb => cb.MotorControllerDisconnected(this));

            return result;
        }

        internal static readonly TimeSpan CommsTimeout = TimeSpan.FromSeconds(5);
        /// <summary>
        /// Used as the limit for each movement wait during calibration.
        /// </summary>
        internal static readonly TimeSpan CalibrationTimeout = TimeSpan.FromSeconds(60);

        private MivelinPort _comPort;
        /// <summary>
        /// Returns -1 on any failure: no port, an error reply, a timeout, or a non-integer reply.
        /// Callers cannot tell a stored -1 from a failure.
        /// </summary>
        private int GetVariable(int index)
        {
            string rsp;
            int value;
            if (_comPort != null && _comPort.SendData(string.Format("{0} {1}", CMD_VARIABLE, index), out rsp) && int.TryParse(rsp, out value))
            {
                return value;
            }

            return -1;
        }


        /// <summary>
        /// The reply is ignored, and nothing is sent when no port is open.
        /// </summary>
        private void SetVariable(int index, int value)
        {    
            string response;
            _comPort?.SendData(string.Format("{0} {1} {2}", CMD_VARIABLE, index, value), out response);
        }

        /// <summary>
        /// Exceptions from the port, such as using it after it was dropped, are logged and turned
        /// into null like any failed reply.
        /// </summary>
        private string SendCommand(string cmd)
        {
            try
            {
                string rsp;
                if (_comPort != null && _comPort.SendData(cmd, out rsp))
                {
                    return rsp;
                }
            }
            catch (Exception e)
            {
                _logger.Error("Failed to send command \"" + cmd + "\": " + e.Message);
            }

            return null;
        }

        /// <summary>
        /// A null or non-numeric reply becomes -1, which the movement checks read as "moving".
        /// </summary>
        private int GetValue(string cmd)
        {
            string rsp = SendCommand(cmd);
            int value;
            if (rsp != null && int.TryParse(rsp, out value))
            {
                return value;
            }

            return -1;
        }

        /// <summary>
        /// Setters here update the cached field and then write the same value to the variable; the
        /// assignment expression passes the value through. Getters return only the cache, which is
        /// filled during Connect.
        /// </summary>
        public int ProgramVersion
        {
            get { return _programVersion; }
            set { SetVariable(35, _programVersion = value); }
        }

        public int Version
        {
            get { return _tableRev; }
            set { SetVariable(32, _tableRev = value); }
        }

        public int SerialNumber
        {
            get { return _serialNumber; }
            set { SetVariable(33, _serialNumber = value); }
        }

        /// <summary>
        /// The cached value is rounded to 9 places, but the stored integer is truncated after
        /// scaling; for example, 0.000234375 is stored as 234375.
        /// </summary>
        public double MMStep
        {
            get { return _mmStep; }
            set
            {
                _mmStep = Math.Round(value, 9);
                SetVariable(34, (int)(value * MM_STEP_MULTIPLIER));
            }
        }

        public int CameraModel
        {
            get { return _cameraModel; }
            set { SetVariable(50, _cameraModel = value); }
        }

        public int CameraSerialNumber
        {
            get { return _cameraSerialNumber; }
            set { SetVariable(51, _cameraSerialNumber = value); }
        }

        /// <summary>
        /// The cache keeps 3 decimals, while the variable takes the truncated ×100000 value; for
        /// example, 12.5 is stored as 1250000.
        /// </summary>
        public double ZFix
        {
            get { return _zFix; }
            set
            {
                _zFix = Math.Round(value, 3);
                SetVariable(41, (int)(value * UINT_MULTIPLIER));
            }
        }

        /// <summary>
        /// Unlike ZFix, setting this notifies beam-stream subscribers after the variable is
        /// written.
        /// </summary>
        public double ZLens
        {
            get
            {
                return _zLens;
            }
            set
            {
                _zLens = Math.Round(value, 3);
                SetVariable(40, (int)(value * UINT_MULTIPLIER));
                _beamStreamSettingsChangeCallbacks.CallAll(cb => cb.ZLChanged(this));
            }
        }

        /// <summary>
        /// Stops both axes and resets the controller. Failed sends are ignored because SendCommand
        /// just returns null.
        /// </summary>
        private void Abort()
        {
            SendCommand(CMD_RAIL_STOP);
            SendCommand(CMD_ATTENUATOR_STOP);
            SendCommand(CMD_RESET);
        }

        #endregion IMotorControllerAPI

        #region IMotorControllerRailAPI

        /// <summary>
        /// One controller step moves the rail 4 × MMStep mm; with 0.000234375 that is 0.0009375 mm.
        /// </summary>
        public double StepSize => MMStep * 4;

        /// <summary>
        /// Sends RC, waits up to 60 s, then reads the rail length; failures in this phase stop the
        /// controller and are wrapped in InvalidOperationException. It then drives to step 0, and
        /// the PositionX setter makes that point read as _zFix. Errors from this second part
        /// propagate unwrapped.
        /// </summary>
        public void CalibrateX()
        {
            try
            {
                SendCommand(CMD_RAIL_CALIBRATE);
                WaitMovingX((int)CalibrationTimeout.TotalMilliseconds);
                _railSteps = GetValue(CMD_RAIL_LENGTH);
            }
            catch (Exception e)
            {
                Abort();
                throw new InvalidOperationException("The rail calibration failed", e);
            }
            GotoMinusLimitX();
            WaitMovingX((int)CalibrationTimeout.TotalMilliseconds);

            // The chained assignment gives MinX the assigned _zFix value. For example, 100000
            // steps at 0.000234375 puts MaxX 93.75 mm above it.
            MinX = PositionX = _zFix;
            MaxX = MinX + _railSteps * MMStep * 4;

            GoToCalibrationInset();
        }

        private void CalibrateAll()
        {
            CalibrateX();
            CalibrateY();
        }

        /// <summary>
        /// Recalibrates, then reads the rail length again and feeds it to the homing statistics.
        /// Any failure stops the controller and is rethrown as RailCalibrationException.
        /// </summary>
        public void GoToHomeX()
        {
            try
            {
                CalibrateX();
                
                int slw = GetValue(CMD_RAIL_LENGTH);

                _railHomingStatistics.Update(slw);
            }
            catch (Exception e)
            {
                Abort();
                throw new RailCalibrationException("The rail calibration failed", e);
            }
        }

        /// <summary>
        /// Give the limit switches 1mm - 5mm of breathing room.
        /// </summary>
        private void GoToCalibrationInset()
        {
            // GoToX sends MinX + 1 as an ordinary step move, because only targets at or below MinX
            // go to the minus limit.
            try
            {
                GoToX(MinX + INSET_XMIN_MM);
                // With 100000 steps at 0.000234375, the 93.75 mm span minus the 1 mm and 5 mm
                // insets gives MaxX = new MinX + 87.75.
                WaitMovingX((int)CalibrationTimeout.TotalMilliseconds);

                // Now that we're set start limit, measure that inset as our start limit.
                MinX = PositionX;

                // Max limit is the steps from the new start minus one mm and lower max
                //  by 5 mm (b/c the rail is not power safe at max).
                MaxX = MinX + _railSteps * MMStep * 4 - INSET_XMIN_MM - INSET_XMAX_MM;
            }
            finally
            {
                // Stops the rail if the wait timed out or failed while it was still moving.
                if (IsMovingX)
                {
                    StopX();
                }
            }
        }

        public double MinX { get; private set; }

        public double MaxX { get; private set; }

        /// <summary>
        /// The current RP step reading converted to millimetres. A failed read converts -1 steps.
        /// </summary>
        public double PositionX
        {
            get
            {
                return mmFromSteps(GetValue(CMD_RAIL_POSITION));
            }
            // Zeroing the offset first makes the getter return the unadjusted position. The new
            // offset is the value minus that reading, so the getter then returns value; for
            // example, a reading of 10.0 with value 5.0 gives an offset of -5.0.
            private set
            {
                _railOffset = 0.0; // we don't want to include previous _railOffset in this calculation
                _railOffset = value - PositionX;
            }
        }

        /// <summary>
        /// Stops any move first. Targets at or beyond MinX or MaxX go to step 0 or to _railSteps;
        /// the plus limit is the full rail length, beyond the inset MaxX.
        /// </summary>
        public void GoToX(double targetX)
        {
            if (IsMovingX)
            {
                StopX();
            }

            if (targetX <= MinX)
            {
                GotoMinusLimitX();
            }
            else if (targetX >= MaxX)
            {
                GotoPlusLimitX();
            }
            else
            {
                // stepsFromMM truncates toward zero, so the rail can stop up to one step short of
                // the target.
                SendCommand(string.Format("{0} {1}", CMD_RAIL_POSITION, stepsFromMM(targetX)));
            }
        }

        public void GotoPlusLimitX()
        {
            if (IsMovingX)
            {
                StopX();
            }

            SendCommand(string.Format("{0} {1}", CMD_RAIL_POSITION, _railSteps));
        }

        public void GotoMinusLimitX()
        {
            if (IsMovingX)
            {
                StopX();
            }

            SendCommand(string.Format("RP 0"));
        }

        public void StopX()
        {
            SendCommand(CMD_RAIL_STOP);
        }

        /// <summary>
        /// Checks only the plus end of the rail.
        /// </summary>
        public bool IsLimitX => GetValue(CMD_RAIL_POSITION) == _railSteps;

        /// <summary>
        /// A true reading sleeps 10 ms, which paces polling loops such as WaitMovingX. A failed
        /// read of -1 also counts as moving.
        /// </summary>
        public bool IsMovingX
        {
            get
            {
                bool result = GetValue(CMD_IS_RAIL_MOVING) != 0;
                if (result)
                {
                    Thread.Sleep(10);
                }
                return result;
            }
        }

        /// <summary>
        /// A timeout of 0 waits indefinitely. The deadline is checked only between polls, and a
        /// timeout throws without stopping the rail.
        /// </summary>
        public void WaitMovingX(int timeout = 0)
        {
            long t = Environment.TickCount + timeout;
            while (IsMovingX)
            {
                if (timeout > 0 && Environment.TickCount >= t)
                {
                    throw new InvalidOperationException("WaitMovingX timeout");
                }
            }
        }

        /// <summary>
        /// For example, with MMStep 0.000234375 and zero offsets, 9.375 mm / 0.0009375 gives 10000
        /// steps.
        /// </summary>
        private int stepsFromMM(double mm)
        {
            return (int)((mm - _railOffset - _zFix) / (MMStep * 4));
        }

        /// <summary>
        /// Inverse of stepsFromMM; for example, 10000 steps gives 9.375 mm plus _zFix and the
        /// offset.
        /// </summary>
        private double mmFromSteps(int steps)
        {
            return steps * (MMStep * 4) + _zFix + _railOffset;
        }

        #endregion IMotorControllerRailAPI

        #region IMotorControllerAttenuationAPI
        /// <summary>
        /// Sends AC, waits up to 60 s, and reads the attenuator length. Any failure stops the
        /// controller and is wrapped in InvalidOperationException.
        /// </summary>
        public void CalibrateY()
        {
            try
            {
                SendCommand(CMD_ATTENUATOR_CALIBRATE);
                WaitMovingY((int)CalibrationTimeout.TotalMilliseconds);
                _attenuationSteps = GetValue(CMD_ATTENUATOR_LENGTH);
            }
            catch (Exception e)
            {
                Abort();
                throw new InvalidOperationException("The attenuation calibration failed", e);
            }
        }

        /// <summary>
        /// After recalibration it starts the move to step 0 but does not wait for it to finish.
        /// </summary>
        public void GoToHomeY()
        {
            try
            {
                CalibrateY();
                GotoMinusLimitY();
            }
            catch (Exception e)
            {
                Abort();
                throw new RailCalibrationException("The attenuation calibration failed", e);
            }
        }

        public double MinY => 0;

        public double MaxY => 100;

        /// <summary>
        /// Step 0 and full travel map exactly to 0 and 100; anything else is proportional, so 2500
        /// of 10000 steps gives 25. Math.Max turns a failed -1 read into 0.
        /// </summary>
        public double PositionY
        {
            get
            {
                int atten = GetValue(CMD_ATTENUATOR_POSITION);
                if (atten == 0)
                {
                    return MinY;
                }
                if (atten == _attenuationSteps)
                {
                    return MaxY;
                }
                return Math.Max(MinY, (MaxY * atten) / _attenuationSteps);
            }
        }

        /// <summary>
        /// Clamps the target to 0–100 and rounds to the nearest step; for example, 12.36 of 10000
        /// steps gives 1236.5, which truncates to 1236.
        /// </summary>
        public void GoToY(double targetY)
        {
            if (IsMovingY)
            {
                StopY();
            }

            if (targetY < MinY)
            {
                targetY = MinY;
            }
            else if (targetY > MaxY)
            {
                targetY = MaxY;
            }
            SendCommand(string.Format("{0} {1}", CMD_ATTENUATOR_POSITION, (int)((targetY / MaxY * _attenuationSteps) + 0.5)));
        }

        public void GotoPlusLimitY()
        {
            if (IsMovingY)
            {
                StopY();
            }

            SendCommand(string.Format("{0} {1}", CMD_ATTENUATOR_POSITION, _attenuationSteps));
        }

        public void GotoMinusLimitY()
        {
            if (IsMovingY)
            {
                StopY();
            }

            SendCommand(string.Format("{0} {1}", CMD_ATTENUATOR_POSITION, 0));
        }

        public void StopY()
        {
            SendCommand(CMD_ATTENUATOR_STOP);
        }

        public bool IsLowLimitY => GetValue(CMD_ATTENUATOR_POSITION) == 0;

        /// <summary>
        /// Compares the raw reading with the calibrated step count, so a stale count from before
        /// recalibration gives false.
        /// </summary>
        public bool IsHighLimitY => GetValue(CMD_ATTENUATOR_POSITION) == _attenuationSteps;

        /// <summary>
        /// Same pacing as IsMovingX: a 10 ms sleep on each true reading, and -1 counts as moving.
        /// </summary>
        public bool IsMovingY
        {
            get
            {
                int result = GetValue(CMD_IS_ATTENUATOR_MOVING);
                bool flag = result != 0;
                if (flag)
                {
                    Thread.Sleep(10);
                }
                return flag;
            }
        }

        /// <summary>
        /// A timeout of 0 waits indefinitely. A timeout throws without stopping the attenuator.
        /// </summary>
        public void WaitMovingY(int timeout = 0)
        {
            long t = Environment.TickCount + timeout;
            while (IsMovingY)
            {
                if (timeout > 0 && Environment.TickCount >= t)
                {
                    throw new InvalidOperationException("WaitMovingY timeout");
                }
            }
        }

        #endregion IMotorControllerAttenuationAPI

        #region IMotorControllerShutterAPI

        /// <summary>
        /// Reads true when the controller reports state 0. Setting true sends 0 and false sends 1,
        /// and a failed read of -1 reads as false.
        /// </summary>
        public bool Shutter
        {
            get
            {
                return GetValue(CMD_SHUTTER_STATE) == 0;
            }
            set
            {
                SendCommand(string.Format("{0} {1}", CMD_SHUTTER_STATE, value ? 0 : 1));
            }
        }

        #endregion IMotorControllerShutterAPI

        #region IMotorControllerPrecisionAPI

        public IHomingStatistics RailHomingStatistics => _railHomingStatistics;

        #endregion IMotorControllerPrecisionAPI

        #region ICallbackCopyable
        /// <summary>
        /// Only beam-stream callbacks are copied. Each one is added to the target and refreshed so
        /// that it immediately receives the target's current state; motor-controller callbacks stay
        /// here.
        /// </summary>
        public void CopyCallbacks(ISupportServerChange supportServerChange)
        {
            foreach (var callback in _beamStreamSettingsChangeCallbacks.GetCallbacks())
            {
                supportServerChange.AddCallback(callback);
                supportServerChange.EventRefresh(callback);
            }
        }
        #endregion ICallbackCopyable

        /// <summary>
        /// Gets whether the instrument has Pro accesories attached.
        /// </summary>
        public bool IsProHardware => CameraSerialNumber > 0;

        /// <summary>
        /// Fixed for this hardware and not queried from the controller.
        /// </summary>
        public bool HasOrientationSensor => false;

        public TableOrientation TableOrientation => TableOrientation.Horizontal;

        /// <summary>
        /// Joins two consecutive 32-bit variables into one double: index supplies the first four
        /// bytes and index + 1 the last four, in BitConverter's platform byte order. A failed read
        /// fills its half with the bytes of -1.
        /// </summary>
        public double ReadDoubleValue(int index)
        {
            var bytes = new byte[8];
            BitConverter.GetBytes(GetVariable(index)).CopyTo(bytes, 0);
            BitConverter.GetBytes(GetVariable(index + 1)).CopyTo(bytes, 4);

            var value = BitConverter.Int64BitsToDouble(BitConverter.ToInt64(bytes, 0));
            return value;
        }

        /// <summary>
        /// Splits the double's bits the same way ReadDoubleValue joins them, so a write followed by
        /// a read at the same index returns the value.
        /// </summary>
        public void WriteDoubleValue(int index, double value)
        {
            var doubleBytes = BitConverter.GetBytes(BitConverter.DoubleToInt64Bits(value));
            SetVariable(index, BitConverter.ToInt32(doubleBytes, 0));
            SetVariable(index + 1, BitConverter.ToInt32(doubleBytes, 4));
        }

        /// <summary>
        /// Reinterprets the bits of one 32-bit variable as a float rather than converting its
        /// integer value.
        /// </summary>
        public float ReadFloatValue(int index)
        {
            var bytes = BitConverter.GetBytes(GetVariable(index));
            var value = BitConverter.ToSingle(bytes, 0);
            return value;
        }

        /// <summary>
        /// Stores the float's raw bits in one variable, matching ReadFloatValue.
        /// </summary>
        public void WriteFloatValue(int index, float value)
        {
            var doubleBytes = BitConverter.GetBytes(value);
            SetVariable(index, BitConverter.ToInt32(doubleBytes, 0));
        }
    }
}
