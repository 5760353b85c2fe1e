/*
 * Drives a USB-attached table controller through the native PerformaxCom library, which has a rail
 * axis (X, in millimetres), an attenuation axis (Y, 0 to 100) and a shutter. Each command is a
 * short ASCII string sent with a paired reply read, and each native call is serialized by a
 * per-instance gate and queued onto one shared scheduler thread. Higher-level operations such as
 * connecting, calibrating and homing are built from controller variables (`Vnn`), subroutine calls
 * (`GSn`) and register reads such as `PX` or `MSTX`. Connect must succeed before any motion or
 * property access is meaningful. After that, a background thread watches for the device
 * disappearing and tears the connection down.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Fenreria.Shared;
using Fenreria.Shared.Routers;
using System.Diagnostics;
using System.Collections.Generic;
using Microsoft.Win32;
using M2.Shared;
using M2.Interfaces.TableControl;
using M2.Interfaces.TableControl.Enumerations;
using Fenreria.TreePattern.Interfaces;
using Polly;
using Polly.Retry;
using EvsaLix.Diagnostics;

namespace M2.Table.Syvenex
{
    /// <summary>
    /// Holds one connection at a time through the shared `_pHandle`. Rail positions are converted
    /// between controller counts and millimetres using `MMStep` times 4 plus the `_zFix` offset.
    /// </summary>
    public class SyvenexAPI : IMotorControllerCombinedAPI
    {
        #region Logging

        readonly IAppLogger _logPerformaxSendRecv;
        readonly IAppLogger _logger;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds two file loggers under the common application data folder. It then creates the
        /// homing statistics object, which reads and writes controller variables through this
        /// instance, and sets up a retry policy that reruns a native call up to two more times
        /// after a `TimeoutException`.
        /// </summary>
        public SyvenexAPI()
        {
            // Set up the PerformaxSendRecv logging.  Note exception occur in Log.Information, silencing them and ignoring everything about performax fileLogger is preferred over having the app crash from a logging exception and we lose diagnostic logging in the logging that happens in production.
            try
            {
                var performaxLoggerFactory = (SerilogAppLoggerFactory)SerilogFactory.BuildLogger("Syvenex",
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Fenreria",
                        "Syvenex",
                        @"Logs\PerformaxSendRecv", "{LogName}-Log.txt"));
                // If anything above throws, `_logPerformaxSendRecv` stays null, which is why every
                // use of it is written with `?.`.
                _logPerformaxSendRecv = performaxLoggerFactory.CreateLogger("PerformaxSendRecv");
            }
            catch
            {
                // ignored
            }

            _logger = ((SerilogAppLoggerFactory)SerilogFactory.BuildLogger("Syvenex",
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Fenreria",
                        "Syvenex",
                        @"Logs\Syvenex", "{LogName}-Log.txt")))
                .CreateLogger("Syvenex");

            _railHomingStatistics = new RailHomingStatistics(Variable, SetVariable);

            _performaxRetryPolicy = Policy.Handle<TimeoutException>().Retry(2);
        }

        #endregion

        #region ISupportServerChange

        /// <summary>
        /// These are the two listener lists. Motor listeners are told about disconnects, and
        /// beam-stream listeners are told whenever `ZLens` is set.
        /// </summary>
        private readonly ServerChangeCollection<IMotorControllerChange> _motorControllerChangeCallbacks =
            new ServerChangeCollection<IMotorControllerChange>();

        private readonly ServerChangeCollection<IBeamStreamSettingsChange> _beamStreamSettingsChangeCallbacks =
            new ServerChangeCollection<IBeamStreamSettingsChange>();

        /// <summary>
        /// A callback that implements both interfaces is added only to the motor list, because the
        /// first matching branch returns. Callbacks of any other type are rejected with false.
        /// </summary>
        public bool AddCallback(IServerChange callback)
        {
            if (callback is IMotorControllerChange mcChange)
            {
                return _motorControllerChangeCallbacks.AddCallback(mcChange);
            }

            if (callback is IBeamStreamSettingsChange bssChange)
            {
                return _beamStreamSettingsChangeCallbacks.AddCallback(bssChange);
            }

            return false;
        }

        /// <summary>
        /// Removal is routed the same way as `AddCallback`, so a callback implementing both
        /// interfaces is removed only from the motor list.
        /// </summary>
        public bool RemoveCallback(IServerChange callback)
        {
            if (callback is IMotorControllerChange mcChange)
            {
                return _motorControllerChangeCallbacks.RemoveCallback(mcChange);
            }

            if (callback is IBeamStreamSettingsChange bssChange)
            {
                return _beamStreamSettingsChangeCallbacks.RemoveCallback(bssChange);
            }

            return false;
        }

        /// <summary>
        /// Immediately pushes the current state to one callback, whether or not it is registered,
        /// so that a new listener can sync without waiting for a change.
        /// </summary>
        public void EventRefresh(IServerChange callback)
        {
            callback.TryAs<IMotorControllerChange>(cb => { cb.MotorControllerChanged(this); });
            callback.TryAs<IBeamStreamSettingsChange>(cb => { cb.ZLChanged(this); });
        }

        #endregion

        /// <summary>
        /// Device connection management
        /// </summary>
        #region Controller threading members

        private const int INITIAL_PROGRAM_VERSION = 0;
        /// <summary>
        /// These `INITIAL_*` defaults are written to a controller only when its revision variable
        /// V32 reads 0 during Connect and the registry allows initialization.
        /// </summary>
        private const int INITIAL_VERSION = 2;

        private const int INITIAL_SERIAL_NUMBER = 123_456_789;

        private const double INITIAL_MM_STEP = 0.003750;

        private const double INITIAL_Z_FIXTURE = 0.000000;

        private const double INITIAL_Z_LENS = 102.49;

        /// <summary>
        /// This value is written to V35 on every successful Connect, after the upload step.
        /// </summary>
        private const int CurrentProgramVersion = 6;

        /// <summary>
        /// Count of Y steps between the low and high ends. It is filled by calibration from V03 or
        /// GoSub(3), and every Y percentage conversion scales by it.
        /// </summary>
        private int _attenuationSteps;

        private int _cameraModel;

        private int _cameraSerialNumber;

        private Thread _controllerThread;

        /// <summary>
        /// -1 means not connected. Enumerate uses it to decide whether to reopen the device, and
        /// the last-resort reopen in `TryWithPerformaxCommsAsync` reuses it.
        /// </summary>
        private int _connectedDeviceNum = -1;

        /// <summary>
        /// This is the single native handle shared by every PerformaxCom call, so opening another
        /// device index replaces it.
        /// </summary>
        private nint _pHandle;

        /// <summary>
        /// Count of rail steps between the ends, taken from V02 or GoSub(2). `GoToCalibrationInset`
        /// uses it to derive `MaxX`.
        /// </summary>
        private int _railSteps;

        private int _serialNumber;

        private int _tableRev;

        private double _mmStep = INITIAL_MM_STEP;

        private double _zFix;

        private double _zLens;

        #endregion

        #region Device connection handling

        private readonly RetryPolicy _performaxRetryPolicy;

        /// <summary>
        /// Loop flag for the background check thread. It doubles as the "connected" marker that
        /// lets `Disconnect` return early when already disconnected.
        /// </summary>
        private bool _controllerCheck;

        private const string ApiDll = "PerformaxCom.dll";

        [System.Runtime.InteropServices.DllImport(ApiDll)]
        private static extern bool fnPerformaxComGetNumDevices(out uint lpNumDevices);

        [System.Runtime.InteropServices.DllImport(ApiDll)]
        private static extern bool fnPerformaxComOpen(uint dwDeviceNum, out IntPtr pHandle);

        [System.Runtime.InteropServices.DllImport(ApiDll)]
        private static extern bool fnPerformaxComClose(nint pHandle);

        [System.Runtime.InteropServices.DllImport(ApiDll)]
        private static extern bool fnPerformaxComFlush(nint pHandle);

        /// <summary>
        /// Both buffers are fixed at 64 bytes by the managed wrapper. The native side writes the
        /// reply through a reference to the first byte of the read array.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(ApiDll)]
        private static extern bool fnPerformaxComSendRecv(nint pHandle, byte[] wBuffer, uint dwNumBytesToWrite,
            uint dwNumBytesToRead, out byte rBuffer);

        [System.Runtime.InteropServices.DllImport(ApiDll)]
        public static extern bool fnPerformaxComSetTimeouts(uint dwReadTimeout, uint dwWriteTimeout);

        /// <summary>
        /// The queued-call cancellation in `ExecuteOnPerformaxThreadAsync` and the rail stop wait
        /// in `GoToCalibrationInset` both use this.
        /// </summary>
        internal static readonly TimeSpan SyvenexTimeout = TimeSpan.FromSeconds(5);

        /// <summary>
        /// Upper bound for a `GoSub` subroutine and for each wait phase of `RunProgram0`.
        /// </summary>
        internal static readonly TimeSpan SubRoutineTimeout = TimeSpan.FromSeconds(60);

        private const string SaDownloadUploadExe = "SA_Download_Upload.exe";
        private const string ProgramName = "PMX-2ED-SA";
        private int _programVersion;

        #endregion

        /// <summary>
        /// Runs before the type's first use, so the native DLL search directory is set before the
        /// first PerformaxCom call has to load the library.
        /// </summary>
        static SyvenexAPI()
        {
            NativeMethods.SetDllDirectory(typeof(SyvenexAPI).Assembly.GetNativeDirectory());
        }

        /// <summary>
        /// Static, so every SyvenexAPI instance runs its native PerformaxCom calls on this one
        /// dedicated thread.
        /// </summary>
        private static readonly SingleThreadTaskScheduler SingleThreadTaskScheduler =
            new SingleThreadTaskScheduler("Fenreria.SyvenexScheduler");

        /// <summary>
        /// Fixed-point scale for millimetre values kept in integer controller variables. For
        /// example, V34 = 375 reads back as 375 / 100000 = 0.00375 mm.
        /// </summary>
        private readonly double uintMultiplier = 100000;

        /// <summary>
        /// Probes every attached device for its model and serial number. While it does so, the
        /// current connection is closed, because `DeviceInfo` opens each index into the same shared
        /// handle; the connection is reopened afterwards.
        /// </summary>
        public IList<ITInfo> Enumerate()
        {
            _logger?.Information("SyvenexAPI::Enumerate()");
            IList<ITInfo> list = new List<ITInfo>();
            var numDevices = PerformaxComGetNumDevices();
            _logger?.Information("PerformaxComGetNumDevices()=" + numDevices);
            if (numDevices != 0)
            {
                if (_connectedDeviceNum >= 0)
                {
                    PerformaxComClose();
                }

                // Every entry reports this assembly's file name as its driver name.
                var driverName = Path.GetFileName(Assembly.GetExecutingAssembly().Location);
                for (var i = 0; i < numDevices; ++i)
                {
                    _logger?.Information("DeviceInfo(" + i + ", out model, out serialNumber)");
                    DeviceInfo(i, out var model, out var serialNumber);
                    _logger?.Information("model=" + model + ", serialNumber=" + serialNumber);
                    list.Add(new TInfo(model, driverName, serialNumber));
                }

                if (_connectedDeviceNum >= 0)
                {
                    PerformaxComOpen(_connectedDeviceNum);
                }
            }

            _logger?.Information("SyvenexAPI::Enumerate() return list.Count=" + list.Count);
            return list;
        }

        /// <summary>
        /// Retries the open every 10 ms with no limit. It then reads the model from the `ID` reply
        /// and the serial number from V33, and closes the handle again.
        /// </summary>
        private void DeviceInfo(int dwDeviceNum, out string model, out string serialNumber)
        {
            while (!PerformaxComOpen(dwDeviceNum))
            {
                Thread.Sleep(10);
            }

            PerformaxComSendRecv("ID", out model);
            serialNumber = Variable(33).ToString();
            PerformaxComClose();
        }

        /// <summary>
        /// Finds the entry in a fresh enumeration that equals `tInfo` and uses its list index as
        /// the device number. It returns true whether or not a match was found, and returns false
        /// only when the upload or the final open fails.
        /// </summary>
        public bool Connect(ITInfo tInfo)
        {
            var list = Enumerate();
            for (var deviceNum = 0; deviceNum < list.Count; ++deviceNum)
            {
                if (list[deviceNum].Equals(tInfo))
                {
                    const int MaxRetries = 5;
                    // Only `ApplicationException` triggers a retry, so the `DataException` thrown
                    // below, which is a `SystemException`, escapes on the first attempt.
                    var policy = Policy.Handle<ApplicationException>().Retry(MaxRetries);
                    var isM200S = false;
                    policy.Execute(() =>
                    {
                        // Ensure the rail is connected
                        while (!PerformaxComOpen(deviceNum))
                        {
                            Thread.Sleep(100);
                        }

                        // V32 holds the table revision and V35 the program version. A revision of
                        // 0 is treated as an uninitialized controller.
                        _tableRev = Variable(32);
                        _programVersion = Variable(35);
                        if (_tableRev == 0)
                        {
                            // Defaults are written only when the registry value
                            // `InitializeControllerVariables` is non-zero. A missing key or value
                            // counts as 0 and aborts the connect.
                            var localMachine = Registry.LocalMachine.OpenSubKey("Software\\Fenreria\\BeamSquared");
                            var isTableSettingsInitialized =
                                (localMachine?.GetValue("InitializeControllerVariables", 0) as int?).GetValueOrDefault();

                            if (isTableSettingsInitialized == 0)
                            {
                                PerformaxComClose();
                                throw new DataException("Table settings not initialized." +
                                                                        "\n" +
                                                                        "Call Product Support at 555-0100.");

                            }

                            InitializeControllerVariables();
                        }

                        // Revision 200 identifies the M200S. It changes both the upload step and
                        // the X polarity setup in `InitializeTable`.
                        isM200S = _tableRev == 200;

                        PerformaxComClose();
                    });

                    // The M200S table comes without external memory for programming, so this process is skipped
                    if (!isM200S)
                    {
                        // Runs the external download/upload tool while the device handle is
                        // closed, then reopens the device below.
                        if (!UploadProgram())
                            return false;
                    }

                    var opened = PerformaxComOpen(deviceNum);
                    // Allows up to 10 retries 100 ms apart after the first failed open, so there
                    // are 11 attempts in all.
                    for (var i = 0; !opened && i < 10; i++)
                    {
                        _logger?.Error("SyvenexAPI::Connect - !PerformaxComOpen(" + deviceNum + ", out _pHandle)");
                        Thread.Sleep(100);
                        opened = PerformaxComOpen(deviceNum);
                    }

                    if (!opened) return false;

                    _connectedDeviceNum = deviceNum;

                    // Sets 1000 ms native read and write timeouts before the long initialization
                    // sequence.
                    SetTimeouts(1000, 1000);
                    InitializeTable(isM200S);

                    // Writing `ProgramVersion` stores 6 to V35, followed by `STORE`.
                    ProgramVersion = CurrentProgramVersion;
                    _serialNumber = Variable(33);
                    _cameraModel = Variable(50);
                    _cameraSerialNumber = Variable(51);

                    _controllerCheck = true;
                    // The background thread polls for device loss. It is started last, so a
                    // failure in `InitializeTable` leaves `_controllerCheck` false and no thread
                    // running.
                    _controllerThread = new Thread(ControllerCheck) {IsBackground = true};
                    _controllerThread.Start();
                }
            }

            return true;
        }

        /// <summary>
        /// Runs subroutine 1, sends the setup commands, loads the step size and Z offsets from V34,
        /// V41 and V40, then runs the full calibration. A timeout during calibration aborts all
        /// motion before the exception is rethrown.
        /// </summary>
        private void InitializeTable(bool isM200S)
        {
            _logger?.Verbose(string.Format("SyvenexAPI::InitializeTable({0})", isM200S));

            GoSub(1);
            PerformaxComSend("IERR=1");

            // X polarity is not set on the M200S, and Y polarity is set only when the revision in
            // V32 is above 1.
            if (!isM200S) PerformaxComSend("POLX=2");
            // M200S with rev -1 has no Y axis
            if (Version > 1) PerformaxComSend("POLY=2");

            PerformaxComSend("DOBOOT=1");

            PerformaxComSend("STORE");

            var newMMStep = Variable(34) / uintMultiplier;
            // If v34 contains 0 because it was not serialized, leave _mmStep as the default value instead of overriding it with 0
            _mmStep = (newMMStep > 0) ? newMMStep : _mmStep;
            // As an example of the scaling, V41 = 150000 gives `_zFix` = 1.5 mm.
            _zFix = Variable(41) / uintMultiplier;
            _zLens = Variable(40) / uintMultiplier;
            try
            {
                CalibrateAll();
            }
            catch (TimeoutException)
            {
                Abort();
                throw;
            }
        }

        /// <summary>
        /// Starts the tool from a `PMX-2ED-SA` folder beside this assembly and waits for it to
        /// exit. The exit code is not checked, so false means only that starting or waiting threw.
        /// </summary>
        private bool UploadProgram()
        {
            using (var process = new Process())
            {
                try
                {
                    var currentAssemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    currentAssemblyDirectory = Path.Combine((currentAssemblyDirectory ?? "."), ProgramName);
                    process.StartInfo = new ProcessStartInfo
                    {
                        FileName = Path.Combine(currentAssemblyDirectory, SaDownloadUploadExe),
                        CreateNoWindow = true,                      // Hide terminal
                        UseShellExecute = false,
                        WorkingDirectory = currentAssemblyDirectory
                    };

                    process.Start();
                    process.WaitForExit();
                }
                catch 
                {
                    return false; 
                }
            }
            return true;
        }

        /// <summary>
        /// Every assignment goes through its property setter, so each default is also written to
        /// its controller variable (V35, V32, V33, V34, V41, V40) with a `STORE`.
        /// </summary>
        private void InitializeControllerVariables()
        {
            _logPerformaxSendRecv?.Verbose("SyvenexAPI::InitializeVariables()");

            ProgramVersion = INITIAL_PROGRAM_VERSION;
            Version = INITIAL_VERSION;
            SerialNumber = INITIAL_SERIAL_NUMBER;
            MMStep = INITIAL_MM_STEP;
            ZFix = INITIAL_Z_FIXTURE;
            ZLens = INITIAL_Z_LENS;
            RailHomingStatistics.ResetHomingStatistics();
        }

        /// <summary>
        /// Every second it asks the native library how many devices are attached. When none remain
        /// while still connected, it disconnects without joining, because this very thread is the
        /// one `Disconnect` would wait for.
        /// </summary>
        private void ControllerCheck()
        {
            var threadId = Thread.CurrentThread.ManagedThreadId;
            _logPerformaxSendRecv?.Verbose("SyvenexAPI::ControllerCheck() - " + threadId);

            while (_controllerCheck)
            {
                try
                {
                    Thread.Sleep(1000);
                    var num = PerformaxComGetNumDevices();
                    if (num == 0 && _controllerCheck)
                    {
                        Disconnect(false);
                    }
                }
                catch (Exception ex)
                {
                    _logPerformaxSendRecv?.Verbose(ex, "Syvenex controller existence check failure");
                }

                _logPerformaxSendRecv?.Verbose("SyvenexAPI::ControllerCheck() - " + threadId + " - end");
            }
        }

        public bool Disconnect() => Disconnect(true);

        /// <summary>
        /// `waitForThread` is false only when called from the check thread itself, since a thread
        /// joining itself would block forever. Motor listeners are notified after the handle is
        /// closed.
        /// </summary>
        private bool Disconnect(bool waitForThread)
        {
            if (!_controllerCheck) return true;

            _controllerCheck = false;

            var ret = PerformaxComClose();
            _connectedDeviceNum = -1;
            if (waitForThread)
            {
                _controllerThread.Join();
            }

            _motorControllerChangeCallbacks.CallAll(cb => cb.MotorControllerDisconnected(this));

            return ret;
        }

        /// <summary>
        /// Clears the result variable (for example V02 for subroutine 2), starts the subroutine
        /// with `GS2`, and polls every 100 ms until the variable becomes non-zero or 60 seconds
        /// pass. That non-zero value is the result, such as a step count.
        /// </summary>
        private int GoSub(int sub)
        {
            SetValue("V" + sub.ToString("D2"), 0);
            PerformaxComSend("GS" + sub);
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            try
            {
                while (Variable(sub) == 0)
                {
                    Thread.Sleep(100);
                    if (stopWatch.Elapsed > SubRoutineTimeout)
                    {
                        throw new SyvenexSubRoutineTimeoutException($"Subroutine {sub} did not finish in a reasonable amount of time.");
                    }
                }
            }
            finally
            {
                stopWatch.Stop();
            }

            return Variable(sub);
        }

        #region Controller variables

        private int MSTX => GetValue("MSTX");

        private int MSTY => GetValue("MSTY");

        /// <summary>
        /// The index is zero-padded to two digits, so 3 becomes `V03` and 41 becomes `V41`.
        /// </summary>
        private int Variable(int index)
        {
            return GetValue("V" + index.ToString("D2"));
        }

        /// <summary>
        /// Variables numbered 32 and above are followed by a `STORE` command. Lower ones, such as
        /// the subroutine result variables, are not.
        /// </summary>
        private void SetVariable(int index, int value)
        {
            SetValue("V" + index.ToString("D2"), value);
            if (index >= 32)
            {
                PerformaxComSend("STORE");
            }
        }

        /// <summary>
        /// Returns -1 when the send/receive reports failure. Exceptions and replies that do not
        /// parse as an integer are retried every 10 ms with no limit.
        /// </summary>
        private int GetValue(string cmd)
        {
            string responseBuffer;
            int retVal;
            do
            {
                try
                {
                    if (!PerformaxComSendRecv(cmd, out responseBuffer))
                        return -1;

                    if (int.TryParse(responseBuffer, out retVal)) return retVal;
                }
                catch
                {
                    // ignored
                }

                Thread.Sleep(10);
            } while (true);
        }

        private void SetValue(string cmd, int value)
        {
            cmd += "=" + value;
            PerformaxComSend(cmd);
        }

        private void DisableY()
        {
            SetValue("EO2", 0);
        }

        private void EnableY()
        {
            SetValue("EO2", 1);
        }

        /// <summary>
        /// Each of these setters updates the cached field first and then writes the same value to
        /// its controller variable.
        /// </summary>
        public int ProgramVersion
        {
            get => _programVersion;
            set => SetVariable(35, _programVersion = value);
        }

        public int Version
        {
            get => _tableRev;
            set => SetVariable(32, _tableRev = value);
        }

        public int SerialNumber
        {
            get => _serialNumber;
            set => SetVariable(33, _serialNumber = value);
        }

        /// <summary>
        /// The cached value is rounded to 5 decimals, but the stored value uses the unrounded input
        /// times 100000, truncated.
        /// </summary>
        public double MMStep
        {
            get => _mmStep;
            // For example, setting 0.25 caches 0.25 and writes 25000 to V34.
            set
            {
                _mmStep = Math.Round(value, 5);
                SetVariable(34, (int) (value * uintMultiplier));
            }
        }

        public int CameraModel
        {
            get => _cameraModel;
            set
            {
                SetVariable(50, _cameraModel = value);
            }
        }

        public int CameraSerialNumber
        {
            get => _cameraSerialNumber;
            set
            {
                SetVariable(51, _cameraSerialNumber = value);
            }
        }

        /// <summary>
        /// The cached value is rounded to 3 decimals, while V41 receives the unrounded value times
        /// 100000, truncated.
        /// </summary>
        public double ZFix
        {
            get => _zFix;
            set
            {
                _zFix = Math.Round(value, 3);
                SetVariable(41, (int) (value * uintMultiplier));
            }
        }

        public double ZLens
        {
            get => _zLens;
            set
            {
                _zLens = Math.Round(value, 3);
                SetVariable(40, (int) (value * uintMultiplier));
                // Only `ZLens` notifies the beam-stream listeners, and it does so on every set,
                // even when the value is unchanged.
                _beamStreamSettingsChangeCallbacks.CallAll(cb => cb.ZLChanged(this));
            }
        }

        /// <summary>
        /// Millimetres per controller count, which is the same factor the X conversions use. With
        /// the default 0.00375 mm it is 0.015 mm.
        /// </summary>
        public double StepSize => MMStep * 4;

        #endregion

        #region Table Movement


        /// <summary>
        /// Sends the three stop commands used by every calibration and homing failure path before
        /// the error is rethrown.
        /// </summary>
        private void Abort()
        {
            PerformaxComSend("SR0=0");
            PerformaxComSend("EO=0");
            PerformaxComSend("ABORT");
        }

        /// <summary>
        /// Starts stored program 0 and waits in three phases: until `SASTAT0` reads 1, until it
        /// reads 0 again, then until `SASTAT1` reads 0. If a send/receive fails, the current wait
        /// simply ends.
        /// </summary>
        private void RunProgram0()
        {
            PerformaxComSend("SR0=1");
            PerformaxComSend("SR1=1");

            const string programStatusCmd = "SASTAT0";
            string responseBuffer;
            int status;

            var stopWatch = new Stopwatch();
            stopWatch.Start();

            try
            {
                // Wait until program starts
                while (PerformaxComSendRecv(programStatusCmd, out responseBuffer))
                {
                    if (int.TryParse(responseBuffer, out status) && status == 1) break;
                    Thread.Sleep(100);
                    if (stopWatch.Elapsed > SubRoutineTimeout)
                    {
                        throw new SyvenexSubRoutineTimeoutException($"Program {0} did not finish in a reasonable amount of time.");
                    }
                }

                // A fresh 60-second limit starts here, and it is shared by both the end-of-program
                // wait and the busy wait that follows.
                stopWatch.Stop();
                stopWatch = new Stopwatch();
                stopWatch.Start();

                // Wait until program ends
                while (PerformaxComSendRecv(programStatusCmd, out responseBuffer))
                {
                    if (int.TryParse(responseBuffer, out status) && status == 0) break;
                    Thread.Sleep(100);
                    if (stopWatch.Elapsed > SubRoutineTimeout)
                    {
                        throw new SyvenexSubRoutineTimeoutException($"Program {0} did not finish in a reasonable amount of time.");
                    }
                }

                // Wait until controller is back from busy
                while (PerformaxComSendRecv("SASTAT1", out responseBuffer))
                {
                    if (int.TryParse(responseBuffer, out status) && status == 0) break;
                    Thread.Sleep(100);
                    if (stopWatch.Elapsed > SubRoutineTimeout)
                    {
                        throw new SyvenexSubRoutineTimeoutException($"Program {0} did not finish in a reasonable amount of time.");
                    }
                }
            }
            finally
            {
                stopWatch.Stop();
            }
        }

        #region IMotorControllerRailAPI

        /// <summary>
        /// Recalibrates only the rail. A failure aborts motion and is wrapped. On success, the rail
        /// is moved to the calibration inset.
        /// </summary>
        public void CalibrateX()
        {
            try
            {
                _railSteps = GoSub(2);
            }
            catch (Exception e)
            {
                Abort();
                throw new RailCalibrationException("The calibration sub routine failed", e);
            }

            GoToCalibrationInset();
        }

        /// <summary>
        /// Calibrates both axes. It then parks Y at its low end before setting up the X inset.
        /// </summary>
        private void CalibrateAll()
        {
            // This sets Variables V02 and V03, so we don't need to GoSub(2) or GoSub(3)
            try
            {
                RunProgram0();
                _railSteps = Variable(2);
                _attenuationSteps = Variable(3);
            }
            catch (Exception e)
            {
                Abort();
                throw new RailCalibrationException("The calibration sub routine failed", e);
            }

            // Calibrate neutral density after calibrating rail
            PositionY = MinY;

            GoToCalibrationInset();
        }

        /// <summary>
        /// Runs homing subroutine 4 and passes the resulting `PX` count to the homing statistics
        /// before re-establishing the inset.
        /// </summary>
        public void GoToHomeX()
        {
            try
            {
                GoSub(4);
                var positionX = GetValue("PX");
                _railHomingStatistics.Update(positionX);
                GoToCalibrationInset();
            }
            catch (Exception e)
            {
                Abort();
                throw new RailCalibrationException("The calibration sub routine failed", e);
            }
        }

        /// <summary>
        /// Redefines the current rail position as `_zFix`, moves 0.99 mm beyond it, and takes the
        /// stopped position as the new `MinX`. For example, with `_railSteps` = 20000 and `MMStep`
        /// = 0.00375, `MaxX` = `MinX` + 300 − 5.94 = `MinX` + 294.06.
        /// </summary>
        private void GoToCalibrationInset()
        {
            try
            {
                // Setting `PositionX` to `_zFix` writes `PX` = 0, so the count origin moves to the
                // current spot.
                MinX = PositionX = _zFix;
                GoToX(MinX + 0.99);

                // Has to stop within SyvenexTimeout (5 s). The finally block stops the axis if it is
                // still moving when an exception leaves this method.
                if (!SpinWait.SpinUntil(() => !IsMovingX, SyvenexTimeout))
                {
                    throw new RailCalibrationException("The rail didn't stop moving in a reasonable amount of time.");
                }

                MinX = PositionX;
                MaxX = MinX + _railSteps * MMStep * 4.0 - 5.94;
            }
            finally
            {
                if (IsMovingX) StopX();
            }
        }

        public double MinX { get; private set; }

        public double MaxX { get; private set; }

        /// <summary>
        /// The getter and setter convert between counts and millimetres. For example, `PX` = 1000
        /// with `MMStep` 0.00375 and `_zFix` 1.5 reads as 1000 × 0.015 + 1.5 = 16.5 mm, and setting
        /// 16.5 writes `PX` = 1000.
        /// </summary>
        public double PositionX
        {
            get => GetValue("PX") * MMStep * 4.0 + _zFix;
            set => SetValue("PX", (int)Math.Round((value - _zFix) / (MMStep * 4.0)));
        }

        /// <summary>
        /// Any current move is stopped first. The target is converted with the same formula as
        /// `PositionX` and sent as an absolute `X` move.
        /// </summary>
        public void GoToX(double x)
        {
            if (IsMovingX) StopX();
            PerformaxComSend("X" + (uint) Math.Round((x - _zFix) / (MMStep * 4.0)));
        }

        public void GotoPlusLimitX()
        {
            if (IsMovingX) StopX();
            PerformaxComSend("JX+");
        }

        public void GotoMinusLimitX()
        {
            if (IsMovingX) StopX();
            PerformaxComSend("JX-");
        }

        public void StopX()
        {
            PerformaxComSend("STOPX");
        }

        /// <summary>
        /// In C# `+` binds tighter than `&amp;`, so the status register is masked with the sum of
        /// the flag values. This is equivalent to a bitwise OR when the flags are distinct bits.
        /// </summary>
        public bool IsLimitX => (MSTX & (byte)MotorStatus.HighLimit + (byte)MotorStatus.LowLimit) != 0;

        public bool IsMovingX => (MSTX & (byte)MotorStatus.Active + (byte)MotorStatus.Holding + (byte)MotorStatus.Waiting) != 0;

        /// <summary>
        /// Busy-polls the controller with no sleep. A positive timeout is in milliseconds and
        /// throws when exceeded, while 0 or a negative value waits with no limit.
        /// </summary>
        public void WaitMovingX(int timeout = 0)
        {
            if (timeout > 0)
            {
                long endTime = Environment.TickCount + timeout;
                while (IsMovingX)
                {
                    if (Environment.TickCount >= endTime) throw new InvalidOperationException("WaitMovingX timeout");
                }
            }
            else
            {
                while (IsMovingX)
                {
                }
            }
        }

        #endregion

        #region IMotorControllerAttenuationAPI

        /// <summary>
        /// Any failure aborts motion and is replaced by an `InvalidOperationException` without the
        /// inner exception. On success, Y is parked at its low end.
        /// </summary>
        public void CalibrateY()
        {
            try
            {
                _attenuationSteps = GoSub(3);
            }
            catch
            {
                Abort();
                throw new InvalidOperationException("Attenuation calibration failed!");
            }

            PositionY = MinY;
        }

        public void GoToHomeY()
        {
            try
            {
                GoSub(5);
            }
            catch (Exception e)
            {
                Abort();
                throw new RailCalibrationException("The calibration sub routine failed", e);
            }
        }

        public double MinY => 0.0;

        public double MaxY => 100.0;

        /// <summary>
        /// Converts the step count to a 0–100 scale, with exact ends mapped to `MinY` and `MaxY`.
        /// For example, `PY` = 500 with 2000 steps gives 25. Setting 25 writes (int)(500 + 0.5) =
        /// 500.
        /// </summary>
        public double PositionY
        {
            get
            {
                if (GetValue("PY") == 0)
                {
                    return MinY;
                }

                if (GetValue("PY") == _attenuationSteps)
                {
                    return MaxY;
                }

                return Math.Max(MinY, (double) GetValue("PY") / (double) _attenuationSteps * MaxY);
            }
            set => SetValue("PY", (int) ((value / MaxY) * _attenuationSteps + 0.5));
        }

        /// <summary>
        /// Enables the Y driver before moving. Targets at or beyond either end are sent as
        /// full-range moves to step 0 or `_attenuationSteps`.
        /// </summary>
        public void GoToY(double goToY)
        {
            if (IsMovingY) StopY();
            EnableY();
            if (goToY <= MinY)
            {
                GotoMinusLimitY();
                return;
            }

            if (goToY >= MaxY)
            {
                GotoPlusLimitY();
                return;
            }

            PerformaxComSend("Y" + (int) ((goToY / MaxY) * _attenuationSteps + 0.5));
        }

        public void GotoPlusLimitY()
        {
            if (IsMovingY) StopY();
            EnableY();
            PerformaxComSend("Y" + _attenuationSteps);
        }

        public void GotoMinusLimitY()
        {
            if (IsMovingY) StopY();
            EnableY();
            PerformaxComSend("Y0");
        }

        /// <summary>
        /// Disables the Y driver after stopping. `WaitMovingY` does the same once motion ends.
        /// </summary>
        public void StopY()
        {
            PerformaxComSend("STOPY");
            DisableY();
        }

        /// <summary>
        /// These limit checks compare the raw position to the calibrated ends rather than reading
        /// the limit status bits.
        /// </summary>
        public bool IsLowLimitY => GetValue("PY") == 0;

        public bool IsHighLimitY => GetValue("PY") == _attenuationSteps;

        public bool IsMovingY => (MSTY & (byte)MotorStatus.Active + (byte)MotorStatus.Holding + (byte)MotorStatus.Waiting) != 0;

        public void WaitMovingY(int timeout)
        {
            if (timeout > 0)
            {
                long endTime = Environment.TickCount + timeout;
                while (IsMovingY)
                {
                    if (Environment.TickCount >= endTime) throw new InvalidOperationException("WaitMovingY timeout");
                }
            }
            else
            {
                while (IsMovingY)
                {
                }
            }

            DisableY();
        }

        #endregion

        #region IMotorControllerShutterAPI

        /// <summary>
        /// The output level is inverted: `DO1` = 0 reads as true, and setting true writes 0.
        /// </summary>
        public bool Shutter
        {
            get => GetValue("DO1") == 0;
            set => SetValue("DO1", value ? 0 : 1);
        }

        #endregion

        #endregion

        #region Syvenex API P/Invoke

        private uint PerformaxComGetNumDevices()
        {
            fnPerformaxComGetNumDevices(out var retVal);
            return retVal;
        }

        /// <summary>
        /// A successful open also flushes the new handle. Like every wrapper here, it runs under
        /// the gate on the scheduler thread with the timeout retry policy.
        /// </summary>
        private bool PerformaxComOpen(int dwDeviceNum)
        {
            return TryWithPerformaxComms(() =>
            {
                var retVal = fnPerformaxComOpen((uint) dwDeviceNum, out _pHandle);
                if (retVal) fnPerformaxComFlush(_pHandle);
                return retVal;
            });
        }

        private bool PerformaxComClose()
        {
            return TryWithPerformaxComms(() => { return fnPerformaxComClose(_pHandle); });
        }

        private bool PerformaxComFlush()
        {
            return TryWithPerformaxComms(() => { return fnPerformaxComFlush(_pHandle); });
        }

        /// <summary>
        /// Writes the command zero-padded into 64 bytes and builds the reply from bytes up to the
        /// first zero. A reply starting with `?` triggers a flush. On failure it returns false with
        /// an empty reply.
        /// </summary>
        private bool PerformaxComSendRecv(string wBuffer, out string rBuffer)
        {
            var readBuffer = new byte[64];
            var retVal = TryWithPerformaxComms(() =>
            {
                var writeBuffer = new byte[64];
                Encoding.UTF8.GetBytes(wBuffer, 0, wBuffer.Length, writeBuffer, 0);
                return fnPerformaxComSendRecv(_pHandle, writeBuffer, (uint) writeBuffer.Length, (uint) readBuffer.Length,
                    out readBuffer[0]);
            });
            if (!retVal)
            {
                rBuffer = string.Empty;
                return false;
            }

            var buffer = new StringBuilder();
            for (var i = 0; i < readBuffer.Length && readBuffer[i] != 0; i++)
            {
                buffer.Append(Convert.ToChar(readBuffer[i]));
            }

            rBuffer = buffer.ToString();
            if ((rBuffer.Length > 0) && rBuffer[0] == '?')
            {
                PerformaxComFlush();
            }

            // Note exception occur in Log.Information, silencing them and ignoring everything about performax fileLogger is preferred over having the app crash from a logging exception and we lose diagnostic logging in the logging that happens in production.
            _logPerformaxSendRecv?.Verbose("PerformaxComSendRecv(" + wBuffer + ", '" + rBuffer + "')");
            return true;
        }

        private bool SetTimeouts(int readTimeout, int writeTimeout)
        {
            return TryWithPerformaxComms(() => fnPerformaxComSetTimeouts((uint) readTimeout, (uint) writeTimeout));
        }

        #endregion

        #region Thread Mismatch

        /// <summary>
        /// Blocks the caller until the async path finishes. A `TimeoutException` from that path is
        /// retried twice, giving three attempts in all.
        /// </summary>
        private bool TryWithPerformaxComms(Func<bool> func)
        {
            return _performaxRetryPolicy.Execute(
                () => TryWithPerformaxCommsAsync(func).GetAwaiter().GetResult()
            );
        }

        /// <summary>
        /// Lets only one native call per instance be queued or running at a time.
        /// </summary>
        private readonly SemaphoreSlim _performaxGate = new SemaphoreSlim(1, 1);

        /// <summary>
        /// On cancellation it flushes the port and retries the call once. If that is cancelled too,
        /// it closes and reopens the last connected device and throws `TimeoutException`, which the
        /// retry policy in `TryWithPerformaxComms` then handles.
        /// </summary>
        private async Task<bool> TryWithPerformaxCommsAsync(Func<bool> func)
        {
            try
            {
                await _performaxGate.WaitAsync();
                return await ExecuteOnPerformaxThreadAsync(func);
            }
            catch (OperationCanceledException)
            {
                try
                {
                    // Try to flush the COM port
                    await ExecuteOnPerformaxThreadAsync(() => fnPerformaxComFlush(_pHandle));
                    return await ExecuteOnPerformaxThreadAsync(func);
                }
                catch (OperationCanceledException)
                {
                    // Force close the port as a last resort
                    await ExecuteOnPerformaxThreadAsync(() =>
                    {
                        fnPerformaxComClose(_pHandle);
                        return fnPerformaxComOpen((uint)_connectedDeviceNum, out _pHandle);
                    });
                    throw new TimeoutException();
                }
            }
            finally
            {
                _performaxGate.Release();
            }
        }

        private async Task<bool> ExecuteOnPerformaxThreadAsync(Func<bool> func)
        {
            var cts = new CancellationTokenSource(SyvenexTimeout);

            // The token is only checked before the task starts, so it cancels work still queued
            // behind other calls on the single scheduler thread after SyvenexTimeout (5 s). It does
            // not stop a native call that is already running.
            return await Task.Factory.StartNew(func, cts.Token, TaskCreationOptions.None, SingleThreadTaskScheduler);
        }

        
        #endregion

        #region M2.Shared Helpers

        /// <summary>
        /// Returns the result of the last send/receive, not whether the reply contained `OK`.
        /// </summary>
        private bool PerformaxComSend(string wBuffer)
        {
            // Send the command, read the response and return false if it wasn't acknowledged
            bool retVal = PerformaxComSendRecv(wBuffer, out var rBuffer);

            // Send the command a second time if it wasn't acknowledged - DD-2CP graph paper upgrade
            if (!rBuffer.Contains("OK"))
            {
                retVal = PerformaxComSendRecv(wBuffer, out rBuffer);
            }

            return retVal;
        }
        #endregion

        readonly RailHomingStatistics _railHomingStatistics;
        public IHomingStatistics RailHomingStatistics => _railHomingStatistics;

        /// <summary>
        /// Copies only the beam-stream listeners to the other server, refreshing each one right
        /// away so it receives that server's current state.
        /// </summary>
        public void CopyCallbacks(ISupportServerChange supportServerChange)
        {
            foreach (var bssc in _beamStreamSettingsChangeCallbacks.GetCallbacks())
            {
                supportServerChange.AddCallback(bssc);
                supportServerChange.EventRefresh(bssc);
            }
        }
        #region Pro variables

        /// <summary>
        /// Reads only the cached camera serial number loaded at connect or last set. It does not
        /// query the controller.
        /// </summary>
        public bool IsProHardware => CameraSerialNumber > 0;

        #endregion

        #region Horizontal/Vertical support

        public bool HasOrientationSensor => GetValue("DI1") == 0;

        /// <summary>
        /// Returns `Unknown` when `DI1` reads non-zero. Otherwise a non-zero `DI2` means horizontal
        /// and 0 means vertical.
        /// </summary>
        public TableOrientation TableOrientation
        {
            get
            {
                if (!HasOrientationSensor) return TableOrientation.Unknown;

                var rawVal = GetValue("DI2");
                return rawVal != 0 ? TableOrientation.Horizontal : TableOrientation.Vertical;
            }
        }

        #endregion

        #region Double and float variables

        /// <summary>
        /// Method assumes two sequential Int32 variables represent a Int64 double.
        /// </summary>
        /// <param name="index">Specify least significant Int32 index</param>
        public double ReadDoubleValue(int index)
        {
            // The variable at `index` fills bytes 0–3 and the one at `index + 1` fills bytes 4–7,
            // in `BitConverter`'s byte order for the running machine.
            var valueAsBytes = new byte[8];
            BitConverter.GetBytes(Variable(index)).CopyTo(valueAsBytes, 0);
            BitConverter.GetBytes(Variable(index + 1)).CopyTo(valueAsBytes, 4);
            return BitConverter.Int64BitsToDouble(BitConverter.ToInt64(valueAsBytes, 0));
        }

        /// <summary>
        /// Method assumes two sequential Int32 variables represent a Int64 double.
        /// </summary>
        /// <param name="index">Specify least significant Int32 index</param>
        public void WriteDoubleValue(int index, double value)
        {
            // This splits the value exactly as `ReadDoubleValue` joins it. Both writes go through
            // `SetVariable`, so indices 32 and above each trigger a `STORE`.
            var valueAsInt64Bytes = BitConverter.GetBytes(BitConverter.DoubleToInt64Bits(value));
            SetVariable(index, BitConverter.ToInt32(valueAsInt64Bytes, 0));
            SetVariable(index + 1, BitConverter.ToInt32(valueAsInt64Bytes, 4));
        }

        /// <summary>
        /// This reinterprets the 32-bit variable's bits as a float rather than converting the
        /// integer value.
        /// </summary>
        public float ReadFloatValue(int index)
        {
            var valueAsBytes = BitConverter.GetBytes(Variable(index));
            return BitConverter.ToSingle(valueAsBytes, 0);
        }

        /// <summary>
        /// This stores the float's raw bits as one integer variable, the reverse of
        /// `ReadFloatValue`.
        /// </summary>
        public void WriteFloatValue(int index, float value)
        {
            var valueAsInt32Bytes = BitConverter.GetBytes(value);
            SetVariable(index, BitConverter.ToInt32(valueAsInt32Bytes, 0));
        }

        #endregion
    }
}
