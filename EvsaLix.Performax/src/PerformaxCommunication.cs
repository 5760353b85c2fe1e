using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EvsaLix.Performax
{
    /// <summary>
    /// Describes various entry points for Performax serial communications functions.
    /// </summary>
    public static class PerformaxCommunication
    {
        /// <summary>
        /// The maximum length of a Performax device string.
        /// </summary>
        private const byte PERFORMAX_MAX_DEVICE_STRLEN = 255;

        /// <summary>
        /// Gets a list of Performax devices that are currently available.
        /// </summary>
        /// <returns>A list of available Performax devices</returns>
        public static IReadOnlyList<PerformaxDeviceInfo> ListDevices()
        {
            if (!PerformaxInterop.fnPerformaxComGetNumDevices(out uint devices))
            {
                throw PerformaxException.GetLastErrorException("Failed to get the list of available devices");
            }

            // Device numbers run from 0 to count - 1, and each is queried in that order. A count
            // of zero gives an empty list.
            return Enumerable.Range(0, (int)devices)
                .Select(d =>
                {
                    // A fresh buffer per device, so no bytes are left over from the previous
                    // device's string.
                    var buffer = new byte[PERFORMAX_MAX_DEVICE_STRLEN];
                    // Passing the first element by reference hands the native call the start of
                    // the buffer to write into.
                    if (!PerformaxInterop.fnPerformaxComGetProductString((uint)d, out buffer[0], PerformaxInterop.PERFORMAX_RETURN_SERIAL_NUMBER))
                    {
                        throw PerformaxException.GetLastErrorException("Failed to extract the device information");
                    }

                    var builder = new StringBuilder();
                    for (int i = 0; i < buffer.Length; i++)
                    {
                        // Stop at the first zero byte. With no zero byte, all 255 bytes become the
                        // serial number.
                        if (buffer[i] == 0)
                        {
                            break;
                        }

                        // Each byte becomes the char with the same code, so bytes above 127 are
                        // not decoded as UTF-8.
                        builder.Append(Convert.ToChar(buffer[i]));
                    }
                    var serialNumber = builder.ToString();

                    return new PerformaxDeviceInfo(d, serialNumber);
                })
                .ToList();
        }

        /// <summary>
        /// Connects to a Performax device via the device information structure.
        /// </summary>
        /// <param name="deviceInfo">Describes the device to connect to</param>
        /// <returns>An open connection to the Performax device</returns>
        public static PerformaxDevice Connect(PerformaxDeviceInfo deviceInfo)
        {
            // The match is on serial number alone, ignoring case, against a fresh enumeration. A
            // DeviceNumber held in deviceInfo is never used.
            var device = ListDevices()
                .FirstOrDefault(d => string.Equals(d.SerialNumber, deviceInfo.SerialNumber, StringComparison.OrdinalIgnoreCase));

            // Listed devices always carry a DeviceNumber, so this catches the case where no serial
            // number matched.
            if (device?.DeviceNumber == null)
            {
                throw new PerformaxException("A device with the specified serial number was not found");
            }

            if (!PerformaxInterop.fnPerformaxComOpen((uint)device.DeviceNumber.Value, out IntPtr handle))
            {
                throw PerformaxException.GetLastErrorException("Failed to connect to the device");
            }

            return new PerformaxDevice(device, new PerformaxHandle(handle));
        }

        /// <summary>
        /// Sets the time-out parameters for all read and write operations on all serial interface communications ports.
        /// </summary>
        /// <param name="readTimeout">Specifies the new time-out value, in milliseconds, to be used for serial interface read operations</param>
        /// <param name="writeTimeout">Specifies the new time-out value, in milliseconds, to be used for serial interface write operations</param>
        public static void SetTimeouts(TimeSpan readTimeout, TimeSpan writeTimeout)
        {
            // Invoke the library function
            PerformaxInterop.fnPerformaxComSetTimeouts((uint)readTimeout.TotalMilliseconds, (uint)writeTimeout.TotalMilliseconds);
        }
    }
}
