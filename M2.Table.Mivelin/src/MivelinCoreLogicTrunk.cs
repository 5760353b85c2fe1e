/*
 * Resolves string keys to the table hardware objects for the Mivelin controller. Each object is
 * built only on the first request for its key, and the request is then passed to the base lookup,
 * which returns what was registered. The "TABLE_CONTROL_API" and "BeamStreamSettings" keys share
 * one MivelinRailAPI instance. Rail homing statistics are not stored under their own key; they are
 * read through that shared instance on every request.
 */
using Fenreria.TreePattern;
using M2.Interfaces.TableControl;
using M2.TableControl;
using Fenreria.TreePattern.Interfaces;

namespace M2.Table.Mivelin
{
    /// <summary>
    /// Maps interface names to the Mivelin hardware objects, creating each one lazily on first
    /// request and caching it in the base dictionary.
    /// </summary>
    public class MivelinCoreLogicTrunk : CoreLogicTrunk
    {
        #region ICoreLogicTrunk Overrides

        public override object GetInterfaceX(string interfaceX)
        {
            // "RAIL_HOMING_STATISTICS" is an alias. It is rewritten before the cache check so that
            // both names take the same path.
            if (interfaceX == "RAIL_HOMING_STATISTICS")
            {
                interfaceX = "RAIL_HOMING_API";
            }
            // Only a key that is not yet registered reaches the switch. A registered key, or one
            // that no case handles, goes to the base lookup unchanged.
            if (!_interfaceDict.ContainsKey(interfaceX))
            {
                switch (interfaceX)
                {
                    case "MOTOR_CONTROLLER":
                        {
                            AddInterfaceX(interfaceX, new HardwareTable(this));
                            break;
                        }

                    case "TABLE_CONTROL_API":
                        {
                            // One object is registered under both names, so a caller holding
                            // either key works with the same controller state.
                            IMotorControllerCombinedAPI tCntrlApi = new MivelinRailAPI();
                            AddInterfaceX(interfaceX, tCntrlApi);
                            AddInterfaceX("BeamStreamSettings", tCntrlApi);
                            break;
                        }

                    case "BeamStreamSettings":
                        {
                            // Creating the table control API also registers it under this name.
                            GetInterfaceX("TABLE_CONTROL_API");
                            break;
                        }

                    case "RAIL_HOMING_API":
                        {
                            // This returns directly and adds nothing to the dictionary. Each
                            // request for the homing keys therefore reads the statistics object
                            // from the table control API again.
                            return this.GetInterface<IMotorControllerCombinedAPI>("TABLE_CONTROL_API").RailHomingStatistics;
                        }

                    case "RAIL_CONTROL":
                        {
                            AddInterfaceX(interfaceX, new RailControlHardware(this));
                            break;
                        }

                    case "ATTENUATION_CONTROL":
                        {
                            AddInterfaceX(interfaceX, new AttenuationControlHardware(this));
                            break;
                        }

                    case "SHUTTER_CONTROL":
                        {
                            AddInterfaceX(interfaceX, new ShutterControlHardware(this));
                            break;
                        }

                    case "PRECISION_CONTROL":
                        {
                            AddInterfaceX(interfaceX, new PrecisionControlHardware(this));
                            break;
                        }

                    default:
                        break;
                }
            }
            // Hands back whatever the switch registered, or whatever was already cached, under the
            // possibly rewritten key.
            return base.GetInterfaceX(interfaceX);
        }

        #endregion ICoreLogicTrunk Overrides
    }
}
