/*
 * Identifies an RFID option by the DLL name it exposes.
 */
namespace M2.Interfaces.RFIDControl
{
    public interface IRFIDInfo
    {
        string DLLname { get; }
    }
}
