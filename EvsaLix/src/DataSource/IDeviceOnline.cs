using EvsaLix.Application;

namespace EvsaLix.DataSource;

/// <summary>
/// Allows the device to specify if it is online (active vs. disabled)
/// </summary>
public interface IDeviceOnline
{
    /// <summary>
    /// Occurs when [online changed].
    /// </summary>
    event AsyncEventHandler<DeviceOnlineEventArgs> OnlineChanged;

    /// <summary>
    /// Gets a value indicating whether this instance is online.
    /// </summary>
    Task<bool> IsOnline();
}
