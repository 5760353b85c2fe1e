/*
 * A pair of one-way callbacks: one is sent while the RFID controller is changing and the other
 * after it has changed.
 */
using System.Runtime.Remoting.Messaging;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.RFIDControl
{
    public interface IRFIDControllerChange : IServerChange, IUniqueKey
    {
        [OneWay]
        void RFIDControllerChanging(object sender);

        [OneWay]
        void RFIDControllerChanged(object sender);
    }
}
