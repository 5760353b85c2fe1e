/*
 * Declares connecting and disconnecting by serial number, listing devices, and checking the
 * connection state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvsaLix.Syvenex.Interfaces
{
    public interface ISyvenexConnector
    {
        /// <summary>
        /// The event arguments carry only a connected flag and no serial number.
        /// </summary>
        event EventHandler<SyvenexConnectionEventArgs> ConnectionChanged;

        Task Connect(SerialNumber serialNumber);

        Task Disconnect(SerialNumber serialNumber);

        Task<IReadOnlyList<SerialNumber>> ListDevices();
        
        bool IsConnected();
    }
}
