using System;
using System.Linq;
using System.Text;
using EvsaLix.Configuration;
using MessagePack;

namespace EvsaLix.Usb;

/// <summary>
///     Provides a node structure to facilitate bus topography within a device list.
/// </summary>
[PersistenceSurrogate(typeof(UsbDeviceNodePersistenceSurrogate))]
[MessagePackObject]
public sealed class UsbDeviceNode : IEquatable<UsbDeviceNode>
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="UsbDeviceNode" /> class.
    /// </summary>
    /// <param name="descriptor">The device descriptor.</param>
    /// <param name="parent">The parent.</param>
    /// <exception cref="System.ArgumentNullException"></exception>
    public UsbDeviceNode(UsbDeviceDescriptor descriptor, UsbDeviceNode? parent = null)
    {
        // Parent may be null, which marks a root node.
        Descriptor = descriptor ?? throw new ArgumentNullException(nameof(descriptor));
        Parent = parent;
    }

    /// <summary>
    ///     Gets the descriptor.
    /// </summary>
    [Key(0)]
    public UsbDeviceDescriptor Descriptor { get; }

    /// <summary>
    ///     Gets the parent.
    /// </summary>
    [Key(1)]
    public UsbDeviceNode? Parent { get; }

    /// <summary>
    ///     Determines whether the specified <see cref="T:System.Object" /> is equal to this instance.
    /// </summary>
    /// <param name="other">The other <see cref="UsbDeviceNode" /> to use in the comparison.</param>
    /// <returns>
    ///     <see langword="true" /> if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise,
    ///     <see
    ///         langword="false" />
    ///     .
    /// </returns>
    public bool Equals(UsbDeviceNode? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Compares the whole ancestor chain recursively, so two nodes are equal only if every
        // level up to the root matches; cost grows with depth.
        return Equals(Descriptor, other.Descriptor) && Equals(Parent, other.Parent);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is UsbDeviceNode other && Equals(other);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Hashes the parent chain recursively as well, to match Equals.
        return HashCode.Combine(Descriptor, Parent);
    }

    /// <summary>
    ///     Compares two <see cref="UsbDeviceNode"/> for equality.
    /// </summary>
    /// <param name="left">The left item.</param>
    /// <param name="right">The right item.</param>
    /// <returns></returns>

    public static bool operator ==(UsbDeviceNode left, UsbDeviceNode? right)
    {
        return Equals(left, right);
    }

    /// <summary>
    ///     Compares two <see cref="UsbDeviceNode"/> for inequality.
    /// </summary>
    /// <param name="left">The left item.</param>
    /// <param name="right">The right item.</param>
    /// <returns></returns>

    public static bool operator !=(UsbDeviceNode left, UsbDeviceNode? right)
    {
        return !Equals(left, right);
    }

    /// <inheritdoc />

    public override string ToString()
    {
        var stringBuilder = new StringBuilder();

        // Walks from this node up through its parents, then reverses, so the root comes first and
        // this node last, one descriptor per line.
        this.Flatten(x => x.Parent)
            .Reverse()
            .ForEach(
                (p, index) =>
                {
                    if (index != 0)
                    {
                        stringBuilder.AppendLine();
                    }

                    stringBuilder.Append(p.Descriptor);
                });

        return stringBuilder.ToString();
    }

    /// <summary>
    ///     Attempts to parse the value.
    /// </summary>
    /// <param name="value">The value to parse.</param>
    /// <param name="usbDeviceNode">The usb device node.</param>
    /// <returns></returns>
    public static bool TryParse(string value, out UsbDeviceNode? usbDeviceNode)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            usbDeviceNode = null;
            return false;
        }

        // Lines that fail to parse are dropped. Each kept line becomes the child of the one before
        // it, so the last line is the returned node, mirroring ToString.
        usbDeviceNode = value.Split(
                new[] { Environment.NewLine },
                StringSplitOptions.None)
            .Select(
                (n) => UsbDeviceDescriptor.TryParse(n, out var deviceDescriptor) ? deviceDescriptor : null)
            .Where(n => n != null)
            .Aggregate((UsbDeviceNode?)null, (lastNode, descriptor) => new UsbDeviceNode(descriptor!, lastNode));

        // Returns true even when no line parses, and then usbDeviceNode is null.
        return true;
    }
}
