/*
 * Keys for the RFID control service interfaces, such as IRFIDControl and IRFIDEnumerator.
 */
namespace M2.Interfaces.RFIDControl
{
    public enum RFIDControlInterfaces
    {
        RFID_CORE_LOGIC_TRUNK,
        RFID_CONTROL,
        RFID_SELECT_CONNECT,
        RFID_ENUMERATOR
    }
}
