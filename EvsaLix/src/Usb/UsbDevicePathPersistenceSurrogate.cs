using EvsaLix.Configuration;

namespace EvsaLix.Usb;

/// <summary>
///     Provides persistence surrogate methods for a <see cref="UsbDevicePath"/>.
/// </summary>
public sealed class UsbDevicePathPersistenceSurrogate : PersistenceSurrogate<UsbDevicePath>
{
    /// <inheritdoc />
    protected override UsbDevicePath CreateFromState(IPersistentStateDictionary state) =>
        state.TryGetValue("Value", out string? serialValue) && !string.IsNullOrEmpty(serialValue)
            ? UsbDevicePath.FromString(serialValue)
            : UsbDevicePath.Empty;

    /// <inheritdoc />
    protected override IPersistentStateDictionary GetState(UsbDevicePath persistable) =>
        new PersistentStateDictionary { { "Value", persistable.Value } };
}
