/*
 * Resolves named services for the table, creating each one on its first request and caching it in
 * the trunk's dictionary before returning it through the base lookup. Unknown names give null.
 */
using M2.Interfaces.TableControl;
using M2.TableControl;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;


namespace M2.Table.Syvenex
{
  public class SyvenexCoreLogicTrunk : CoreLogicTrunk
  {
    public override object GetInterfaceX(string interfaceX)
    {
      // The rail homing statistics name is redirected so that the table control API serves it.
      if (interfaceX == TableControlInterfaces.RAIL_HOMING_STATISTICS.ToString())
      {
        interfaceX = "RAIL_HOMING_API";
      }

      IMotorControllerCombinedAPI API;
      if (!_interfaceDict.ContainsKey(interfaceX))
      {
        switch (interfaceX)
        {
          case "MOTOR_CONTROLLER":
            AddInterfaceX(interfaceX, new HardwareTable(this));
            break;

          case "TABLE_CONTROL_API":
            // One API instance is registered under both names, so either name returns the same
            // object.
            API = new SyvenexAPI();
            AddInterfaceX(interfaceX, API);
            AddInterfaceX("BeamStreamSettings", API);
            break;

          case "BeamStreamSettings":
            // Creating the table control API also registers it under this name.
            GetInterfaceX("TABLE_CONTROL_API");
            break;

          case "RAIL_HOMING_API":
            // This result is returned without being stored, so every request reads the
            // RailHomingStatistics property of the object found under TABLE_CONTROL_API again.
            return this.GetInterface<IMotorControllerCombinedAPI>("TABLE_CONTROL_API").RailHomingStatistics;

          case "RAIL_CONTROL":
            AddInterfaceX(interfaceX, new RailControlHardware(this));
            break;
          case "ATTENUATION_CONTROL":
            AddInterfaceX(interfaceX, new AttenuationControlHardware(this));
            break;
          case "SHUTTER_CONTROL":
            AddInterfaceX(interfaceX, new ShutterControlHardware(this));
            break;

          case "PRECISION_CONTROL":
            AddInterfaceX(interfaceX, new PrecisionControlHardware(this));
            break;
        }
      }

      return base.GetInterfaceX(interfaceX);
    }
  }
}
