/*
 * Converts a USB device descriptor to and from a persistent state dictionary. The identifier and
 * path are stored under keys taken from the property names, so GetState and CreateFromState stay
 * in step when a property is renamed.
 */
using EvsaLix.Configuration;

namespace EvsaLix.Usb;

/// <summary>
///     Provides persistence surrogate methods for a <see cref="UsbDeviceDescriptor"/>.
/// </summary>
public sealed class UsbDeviceDescriptorPersistenceSurrogate : PersistenceSurrogate<UsbDeviceDescriptor>
{
    /// <inheritdoc />
    protected override UsbDeviceDescriptor? CreateFromState(IPersistentStateDictionary state)
    {
        // Both entries must be found before a descriptor is built; if either lookup fails, null is
        // returned rather than an exception.
        if (!state.TryGetValue(nameof(UsbDeviceDescriptor.DeviceIdentifier), out UsbDeviceIdentifier? deviceIdentifier)
         || !state.TryGetValue(nameof(UsbDeviceDescriptor.Path), out UsbDevicePath? path)) {
            return null;
        }

        return new UsbDeviceDescriptor(deviceIdentifier, path);
    }

    /// <inheritdoc />
    protected override IPersistentStateDictionary GetState(UsbDeviceDescriptor persistable) =>
        new PersistentStateDictionary
        {
            { nameof(UsbDeviceDescriptor.DeviceIdentifier), persistable.DeviceIdentifier },
            { nameof(UsbDeviceDescriptor.Path), persistable.Path }
        };
}
