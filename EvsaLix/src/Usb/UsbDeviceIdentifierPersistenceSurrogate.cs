/*
 * Maps a USB device identifier to a persistent state dictionary holding its vendor and product ids
 * as uint values, and rebuilds an identifier from one.
 */
using EvsaLix.Configuration;

namespace EvsaLix.Usb;

/// <summary>
///     Provides persistence surrogate methods for a <see cref="UsbDeviceIdentifier"/>.
/// </summary>
public sealed class UsbDeviceIdentifierPersistenceSurrogate : PersistenceSurrogate<UsbDeviceIdentifier>
{
    /// <inheritdoc />
    protected override UsbDeviceIdentifier? CreateFromState(IPersistentStateDictionary state)
    {
        // The keys come from nameof, so renaming a property changes the stored key. If either
        // lookup fails, null is returned instead of an identifier.
        if (!state.TryGetValue(nameof(UsbDeviceIdentifier.VendorId), out uint vId)
         || !state.TryGetValue(nameof(UsbDeviceIdentifier.ProductId), out uint cId)) {
            return null;
        }

        return new UsbDeviceIdentifier(vId, cId);
    }

    /// <inheritdoc />
    protected override IPersistentStateDictionary GetState(UsbDeviceIdentifier persistable) =>
        new PersistentStateDictionary
        {
            { nameof(UsbDeviceIdentifier.VendorId), persistable.VendorId },
            { nameof(UsbDeviceIdentifier.ProductId), persistable.ProductId }
        };
}
