/*
 * Owns the connection to one table at a time and exposes that table's controls behind
 * ITableControl. Connect loads a table DLL by its file name, creates the trunk named by the
 * assembly's NamedObjectAttribute, takes its MOTOR_CONTROLLER and republishes that table's control
 * objects through this class's properties. A BeamStreamSettingsChangeRouter is registered as the
 * table's server-change callback, so ZLens changes are pushed into the BeamInfo calculation
 * settings of the M2 trunk. The constructor connects to TInfo.Manual at once.
 */
using Fenreria.Interfaces.ResultEngine;
using Fenreria.TreePattern.Interfaces;
using M2.Interfaces;
using M2.Shared;
using M2.Shared.Routers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using EvsaLix.Diagnostics;
using EvsaLix.Results;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces.Logger;
using Fenreria.Shared;

namespace M2.TableControl
{
    public class TableControl : ITableControl
    {
        IMotorController _connectedTable;
        ICoreLogicTrunk _connectedTrunk;
        private readonly IAppLoggerFactory _loggerFactory;
        private readonly ISupportGetInterfaceX _m2Trunk;

        readonly BeamStreamSettingsChangeRouter _beamStreamSettingsChangeRouter = new BeamStreamSettingsChangeRouter();

        public TableControl(ISupportGetInterfaceX tableControlCoreLogicTrunk, ISupportGetInterfaceX m2Trunk)
        {
            // The handler is attached before the first Connect, which is the call that registers
            // the router with the table.
            _beamStreamSettingsChangeRouter.ZLensChanged += ZLensChanged;
            _loggerFactory = tableControlCoreLogicTrunk.GetInterfaceX(nameof(IAppLoggerFactory)) as IAppLoggerFactory;
            _m2Trunk = m2Trunk;

            Connect(TInfo.Manual);
        }

        private ITInfo _tInfo;
        public object GetInterfaceX(string interfaceX)
        {
            // Returns null until a trunk has been loaded.
            return _connectedTrunk?.GetInterfaceX(interfaceX);
        }

        public void Connect(ITInfo info)
        {
            info = info ?? TInfo.Manual;
            // Reconnecting with equal info does nothing, so selecting the same table twice keeps
            // the existing connection.
            if (info.Equals(_tInfo))
                return;

            _connectedTable?.Disconnect();
            // Cleared before loading, so a LoadTable or Connect that throws leaves no current
            // info, and the next call with the same info retries instead of returning early.
            _tInfo = null;
            _connectedTrunk = LoadTable(info);
            // With an empty DLL name there is no trunk. The previous table has already been
            // disconnected, but its controls are kept.
            if (_connectedTrunk == null)
                return;

            _connectedTable = _connectedTrunk?.GetInterface<IMotorController>("MOTOR_CONTROLLER");
            _connectedTable.Connect(info);
            var beamStreamSettings = _connectedTable.BeamStreamSettings;
            _connectedTable.AddCallback(_beamStreamSettingsChangeRouter);
            var railControl = _connectedTable.RailControl;
            var attenuationControl = _connectedTable.AttenuationControl;
            var shutterControl = _connectedTable.ShutterControl;
            var precisionControl = _connectedTable.PrecisionControl;

            // A non-null RailControl means an earlier table was connected; each new rail,
            // attenuation, shutter and beam-settings object is passed to the old object's
            // CopyCallbacks before the properties are replaced.
            if (RailControl != null)
            {
                RailControl.CopyCallbacks(railControl);
                AttenuationControl.CopyCallbacks(attenuationControl);
                ShutterControl.CopyCallbacks(shutterControl);
                BeamStreamSettings.CopyCallbacks(beamStreamSettings);
            }

            BeamStreamSettings = beamStreamSettings;
            RailControl = railControl;
            AttenuationControl = attenuationControl;
            ShutterControl = shutterControl;
            PrecisionControl = precisionControl;

            IsHardware = _connectedTable.IsHardware;
            // Recorded only after every earlier step has succeeded.
            _tInfo = info;
        }

        private ICoreLogicTrunk LoadTable(ITInfo tInfo)
        {
            if (tInfo.DLLname == string.Empty)
            {
                return null;
            }

            // The DLL is looked up in the directory of the executing assembly, not in the working
            // directory.
            var codebase = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)!, tInfo.DLLname);
            var asm = Assembly.LoadFrom(codebase);
            ICoreLogicTrunk trunk = null;
            // The trunk is created only when the assembly carries exactly one
            // NamedObjectAttribute; otherwise, or when the created object is not an
            // ICoreLogicTrunk, null is returned.
            if (asm?.GetCustomAttributes(typeof(NamedObjectAttribute), false) is { Length: 1 } nameSpaceObj)
            {
                var attr = nameSpaceObj[0] as NamedObjectAttribute;
                trunk = asm.CreateInstance(attr?.ObjectName) as ICoreLogicTrunk;
                if (_loggerFactory != null)
                {
                    // Passes this component's logger factory into the new trunk so the table code
                    // can log.
                    trunk?.AddInterfaceX(nameof(IAppLoggerFactory), _loggerFactory);
                }
            }

            return trunk;
        }

        public IBeamStreamSettings BeamStreamSettings { get; private set; }

        public void ZLensChanged(object sender)
        {
            // If either lookup fails, the method returns silently and the setting stays unchanged.
            if (!(_m2Trunk.GetInterfaceX(ResultEngineInterfaces.CalculationSettingsContainers.ToString()) is ISupportGetInterfaceX calculationSettingsContainers))
                return;

            if (!(calculationSettingsContainers.GetInterfaceX(ResultEngineInterfaces.BeamInfo.ToString()) is ICalculationSettingsContainer beamInfoContainer))
                return;

            // Reads ZLens from the current BeamStreamSettings, not from the sender.
            beamInfoContainer.ChangeSettingValue(M2ProgrammableSettings.ZLENS, BeamStreamSettings.ZLens);
        }

        public IRailControl RailControl { get; private set; }

        public IAttenuationControl AttenuationControl { get; private set; }

        public IShutterControl ShutterControl { get; private set; }

        public IPrecisionControl PrecisionControl { get; private set; }

        public bool IsHardware { get; private set; }

        public IList<ITInfo> Enumerate()
        {
            return _connectedTable.Enumerate();
        }

        double _h2;
        /// <summary>
        /// Write-only; the value is stored and forwarded to the current RailControl, and
        /// RailControlHardware adds it to every rail position it reports.
        /// </summary>
        public double h2
        {
            set
            {
                _h2 = value;
                RailControl.h2 = _h2;
            }
        }

        double _zCam;
        public double ZCam
        {
            set
            {
                _zCam = value;
                RailControl.ZCam = _zCam;
            }
        }

        public bool AddCallback(IServerChange callback) => _connectedTable.AddCallback(callback);

        public bool RemoveCallback(IServerChange callback) => _connectedTable.RemoveCallback(callback);

        public void EventRefresh(IServerChange callback)
        {
            _connectedTable.EventRefresh(callback);
        }
    }
}
