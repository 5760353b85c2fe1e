/*
 * Carries the COM port name found during enumeration, alongside the model, library and serial
 * number held by the base record, so that Connect can reopen that port.
 */
using M2.Shared;

namespace M2.Table.Mivelin
{
    public class MivelinTInfo : TInfo
    {
        public string ComPort { get; private set; }

        public MivelinTInfo(string modelName, string dllName, string serialNumber, string comPort) : base(modelName, dllName, serialNumber)
        {
            this.ComPort = comPort;
        }
    }
}
