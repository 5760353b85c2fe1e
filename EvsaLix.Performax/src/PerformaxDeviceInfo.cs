namespace EvsaLix.Performax
{
    /// <summary>
    /// Describes an available Performax device.
    /// </summary>
    public sealed class PerformaxDeviceInfo
    {
        /// <summary>
        /// The Performax device number.
        /// </summary>
        internal int? DeviceNumber { get;  }

        /// <summary>
        /// Gets the serial number of the Performax device.
        /// </summary>
        public string SerialNumber { get; }

        /// <summary>
        /// DeviceNumber stays null. Connect only needs the serial number.
        /// </summary>
        public PerformaxDeviceInfo(string serialNumber)
        {
            SerialNumber = serialNumber;
        }

        /// <summary>
        /// Used by ListDevices, so every listed device has a device number.
        /// </summary>
        internal PerformaxDeviceInfo(int deviceNumber, string serialNumber)
            : this(serialNumber)
        {
            DeviceNumber = deviceNumber;
        }
    }
}
