namespace EvsaLix.Usb;

/// <summary>
///     Provides USB device information for event handler arguments
/// </summary>
public class UsbDeviceEventArgs : AsyncEventArgs
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="UsbDeviceEventArgs" /> class.
    /// </summary>
    /// <param name="id">Device Id.</param>
    /// <param name="deviceID">Device DeviceID.</param>
    public UsbDeviceEventArgs(string id, string deviceID)
    {
        // Neither value is checked, so either may be null.
        Id = id;
        DeviceID = deviceID;
    }

    /// <summary>
    ///     Gets the Id.
    /// </summary>
    public string Id { get; }

    /// <summary>
    ///     Gets the DeviceID.
    /// </summary>
    public string DeviceID { get; }
}
