/*
 * String names for the core logic trunk and the RFID controller; TableCoreLogicTrunk has the same
 * value as TableNames.TableCoreLogicTrunk.
 */
namespace M2.Interfaces.RFIDControl
{
    public class RFIDNames
    {
        public const string TableCoreLogicTrunk = "CORE_LOGIC_TRUNK";
        public const string RFIDController = "RFID_CONTROLLER";
    }
}
