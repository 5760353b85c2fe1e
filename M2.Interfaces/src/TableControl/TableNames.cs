/*
 * String names for the table control components, from the core logic trunk to precision control.
 */
namespace M2.Interfaces.TableControl
{
    public class TableNames
    {
        /// <summary>
        /// Same value as RFIDNames.TableCoreLogicTrunk.
        /// </summary>
        public const string TableCoreLogicTrunk = "CORE_LOGIC_TRUNK";
        public const string MotorController = "MOTOR_CONTROLLER";
        public const string TableControlAPI = "TABLE_CONTROL_API";
        /// <summary>
        /// Unlike the other values, this one is in mixed case, so it has to be matched exactly as
        /// written.
        /// </summary>
        public const string BeamStreamSettings = "BeamStreamSettings";
        public const string AttenuationControl = "ATTENUATION_CONTROL";
        public const string RailControl = "RAIL_CONTROL";
        public const string ShutterControl = "SHUTTER_CONTROL";
        /// <summary>
        /// The field name and the value differ: RailHomingStatistics holds RAIL_HOMING_API.
        /// </summary>
        public const string RailHomingStatistics = "RAIL_HOMING_API";
        public const string PrecisionControl = "PRECISION_CONTROL";
    }
}
