/*
 * Adapts the TABLE_CONTROL_API object of a loaded table trunk to IMotorController, forwarding
 * connect, enumerate and server-change callback calls to it unchanged. Each control property
 * performs a fresh trunk lookup by its own key on every read, so it returns whatever the trunk
 * holds for that key at that moment. IsHardware is fixed to true.
 */
using Fenreria.Interfaces;
using Fenreria.TreePattern.Interfaces;
using M2.Shared;
using System.Collections.Generic;
using M2.Interfaces.TableControl;

namespace M2.TableControl
{
    public class HardwareTable : IMotorController, ISupportServerChange
    {
        ICoreLogicTrunk _tableCoreLogicTrunk;
        private IMotorControllerAPI _tableControlAPI;

        public HardwareTable(ICoreLogicTrunk coreLogicTrunk)
        {
            _tableCoreLogicTrunk = coreLogicTrunk;
            // The as cast leaves this field null, rather than throwing here, when the trunk's
            // object is not an IMotorControllerAPI.
            _tableControlAPI = _tableCoreLogicTrunk.GetInterfaceX("TABLE_CONTROL_API") as IMotorControllerAPI;
        }

        public bool Connect(ITInfo tInfo)
        {
            return _tableControlAPI.Connect(tInfo);
        }

        public bool Disconnect()
        {
            return _tableControlAPI.Disconnect();
        }

        public IList<ITInfo> Enumerate()
        {
            return _tableControlAPI.Enumerate();
        }

        public bool IsHardware { get { return true; } }

        public IBeamStreamSettings BeamStreamSettings
        {
            // A direct cast: a null lookup result passes through as null, and an object of another
            // type throws InvalidCastException. The other control properties behave the same way.
            get { return (IBeamStreamSettings)_tableCoreLogicTrunk.GetInterfaceX("BeamStreamSettings"); }
        }

        public IAttenuationControl AttenuationControl
        {
            get { return (IAttenuationControl)_tableCoreLogicTrunk.GetInterfaceX("ATTENUATION_CONTROL"); }
        }

        public IRailControl RailControl
        {
            get { return (IRailControl)_tableCoreLogicTrunk.GetInterfaceX("RAIL_CONTROL"); }
        }

        public IShutterControl ShutterControl
        {
            get { return (IShutterControl)_tableCoreLogicTrunk.GetInterfaceX("SHUTTER_CONTROL"); }
        }

        public IPrecisionControl PrecisionControl
        {
            get { return (IPrecisionControl)_tableCoreLogicTrunk.GetInterfaceX("PRECISION_CONTROL"); }
        }

        public bool AddCallback(IServerChange callback)
        {
            return _tableControlAPI.AddCallback(callback);
        }

        public bool RemoveCallback(IServerChange callback)
        {
            return _tableControlAPI.RemoveCallback(callback);
        }

        public void EventRefresh(IServerChange callback)
        {
            _tableControlAPI.EventRefresh(callback);
        }
    }
}
