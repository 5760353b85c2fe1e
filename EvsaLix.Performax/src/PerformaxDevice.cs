using System;
using System.Text;

namespace EvsaLix.Performax
{
    /// <summary>
    /// An open connection to one device. It owns its handle, and Dispose closes it.
    /// </summary>
    public sealed class PerformaxDevice : IDisposable
    {
        /// <summary>
        /// The handle to the underlying device.
        /// </summary>
        private PerformaxHandle _handle;

        /// <summary>
        /// Gets information about the device.
        /// </summary>
        public PerformaxDeviceInfo DeviceInfo { get; }

        /// <summary>
        /// Only Connect creates instances. The handle passed in is owned from here on.
        /// </summary>
        internal PerformaxDevice(PerformaxDeviceInfo deviceInfo, PerformaxHandle handle)
        {
            DeviceInfo = deviceInfo;
            _handle = handle;
        }

        /// <summary>
        /// Calling this again does nothing. After the first call, ThrowIfDisposed throws.
        /// </summary>
        public void Dispose()
        {
            _handle?.Dispose();
            _handle = null;
        }

        /// <summary>
        /// Flushes the serial interface input buffer.
        /// </summary>
        public void Flush()
        {
            ThrowIfDisposed();

            PerformaxInterop.fnPerformaxComFlush(_handle.Handle);
        }

        /// <summary>
        /// Sends a command over the serial interface to the specified Performax device.
        /// </summary>
        /// <param name="command">The command to send</param>
        /// <returns>The device response</returns>
        public string SendCommand(string command)
        {
            // Both buffers are fixed at 64 bytes, and the full 64 bytes are always written and
            // requested.
            var readBuffer = new byte[64];
            var writeBuffer = new byte[64];
            // Bytes after the command stay zero, so a shorter command ends in zeros. A command
            // that encodes to more than 64 bytes makes GetBytes throw ArgumentException.
            Encoding.UTF8.GetBytes(command, 0, command.Length, writeBuffer, 0);

            // Send the command and receive response
            if (!PerformaxInterop.fnPerformaxComSendRecv(_handle.Handle, writeBuffer, (uint)writeBuffer.Length, (uint)readBuffer.Length, out readBuffer[0]))
            {
                throw PerformaxException.GetLastErrorException("The command could not be sent to the device");
            }

            // Convert the result into a managed string
            var builder = new StringBuilder();
            for (int i = 0; i < readBuffer.Length; i++)
            {
                // The reply ends at the first zero byte, or after all 64 bytes if there is none.
                if (readBuffer[i] == 0)
                {
                    break;
                }

                builder.Append(Convert.ToChar(readBuffer[i]));
            }
            var result = builder.ToString();

            // Flush the serial buffer on error response
            if (result.Length > 0 && result[0] == '?')
            {
                // A reply starting with '?' clears pending input, but it is still returned rather
                // than thrown.
                PerformaxInterop.fnPerformaxComFlush(_handle.Handle);
            }

            return result;
        }

        private void ThrowIfDisposed()
        {
            if (_handle == null)
            {
                throw new ObjectDisposedException(nameof(PerformaxDevice));
            }
        }
    }
}
