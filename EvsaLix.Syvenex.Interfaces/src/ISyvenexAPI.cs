/*
 * Declares an asynchronous surface for connecting to a device by serial number, sending raw
 * command text, listing devices, setting timeouts and checking connection state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvsaLix.Syvenex.Interfaces
{
    public interface ISyvenexAPI
    {
        Task<ISyvenexDevice> ConnectSyvenex(SerialNumber serialNumber);
        public Task DisconnectSyvenex();
        Task<string> SendCommandToDevice(string command);
        Task<IReadOnlyList<SerialNumber>> ListDevices();
        Task SetTimeouts(TimeSpan readTimeout, TimeSpan writeTimeout);
        bool IsConnected();
    }
}
