/*
 * Stores a USB device node as its descriptor and parent, each under its property name, and
 * rebuilds the node from those two entries.
 */
using EvsaLix.Configuration;

namespace EvsaLix.Usb;

/// <summary>
///     Provides persistence surrogate methods for a <see cref="UsbDeviceNode"/>.
/// </summary>
public sealed class UsbDeviceNodePersistenceSurrogate : PersistenceSurrogate<UsbDeviceNode>
{
    /// <inheritdoc />
    protected override UsbDeviceNode? CreateFromState(IPersistentStateDictionary state)
    {
        // Both lookups must succeed before a node is built. If either fails, the result is null,
        // not a node without a parent.
        return state.TryGetValue(nameof(UsbDeviceNode.Descriptor), out UsbDeviceDescriptor? descriptor)
         && state.TryGetValue(nameof(UsbDeviceNode.Parent), out UsbDeviceNode? parent)
                ? new UsbDeviceNode(descriptor, parent) :
                null;
    }

    /// <inheritdoc />
    protected override IPersistentStateDictionary GetState(UsbDeviceNode persistable) =>
        new PersistentStateDictionary
        {
            { nameof(UsbDeviceNode.Descriptor), persistable.Descriptor },
            { nameof(UsbDeviceNode.Parent), persistable.Parent }
        };
}
