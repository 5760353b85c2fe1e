namespace EvsaLix.DataSource
{
    /// <summary>
    /// Provides data for a device online event.
    /// </summary>
    public class DeviceOnlineEventArgs : AsyncEventArgs
    {
        /// <summary>
        /// Gets a value indicating whether the device is online.
        /// </summary>
        public bool IsOnline { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceOnlineEventArgs"/> class.
        /// </summary>
        /// <param name="isOnline">Indicates whether the device is online.</param>
        public DeviceOnlineEventArgs(bool isOnline)
        {
            // Holds the state after the change. ObserveOnline and ObserveOffline filter on this
            // flag only, so repeated events with the same value are all passed on.
            this.IsOnline = isOnline;
        }
    }
}
