using System;
using System.Globalization;
using EvsaLix.Configuration;
using MessagePack;

namespace EvsaLix.Usb;

/// <summary>
///     Provides a object that can be used to identify a machine, camera, etc, that is connected via a USB.
/// </summary>
[PersistenceSurrogate(typeof(UsbDeviceDescriptorPersistenceSurrogate))]
[MessagePackObject]
public sealed class UsbDeviceDescriptor : IEquatable<UsbDeviceDescriptor>
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="UsbDeviceDescriptor" /> class.
    /// </summary>
    /// <param name="deviceIdentifier">The device identifier.</param>
    /// <param name="path">The path.</param>
    /// <exception cref="System.ArgumentNullException"></exception>
    public UsbDeviceDescriptor(UsbDeviceIdentifier deviceIdentifier, UsbDevicePath path)
    {
        // Both parts are required, so Equals, GetHashCode and ToString can use them without null
        // checks.
        DeviceIdentifier = deviceIdentifier ?? throw new ArgumentNullException(nameof(deviceIdentifier));
        Path = path ?? throw new ArgumentNullException(nameof(path));
    }

    /// <summary>
    ///     Gets the device identifier.
    /// </summary>
    [Key(0)]
    public UsbDeviceIdentifier DeviceIdentifier { get; }

    /// <summary>
    ///     Gets the path.
    /// </summary>
    [Key(1)]
    public UsbDevicePath Path { get; }

    /// <summary>
    ///     Determines whether the specified <see cref="T:System.Object" /> is equal to this instance.
    /// </summary>
    /// <param name="other">The other <see cref="UsbDeviceDescriptor" /> to use in the comparison.</param>
    /// <returns>
    ///     <see langword="true" /> if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise,
    ///     <see
    ///         langword="false" />
    ///     .
    /// </returns>
    public bool Equals(UsbDeviceDescriptor? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return Equals(DeviceIdentifier, other.DeviceIdentifier) && Equals(Path, other.Path);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is UsbDeviceDescriptor other && Equals(other);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return HashCode.Combine(DeviceIdentifier, Path);
    }

    /// <summary>
    ///     Compares two <see cref="UsbDeviceDescriptor"/> for equality.
    /// </summary>
    /// <param name="left">The left item.</param>
    /// <param name="right">The right item.</param>
    /// <returns></returns>
    public static bool operator ==(UsbDeviceDescriptor left, UsbDeviceDescriptor? right)
    {
        return Equals(left, right);
    }

    /// <summary>
    ///     Compares two <see cref="UsbDeviceDescriptor"/> for inequality.
    /// </summary>
    /// <param name="left">The left item.</param>
    /// <param name="right">The right item.</param>
    /// <returns></returns>
    public static bool operator !=(UsbDeviceDescriptor left, UsbDeviceDescriptor? right)
    {
        return !Equals(left, right);
    }

    /// <inheritdoc />
    public override string ToString()
    {
        // Writes vendor and product id as at least four uppercase hex digits, then the path, split
        // by ';'. Example: 1234, 5678 and path p become "04D2;162E;p". TryParse reads this format
        // back.
        return $"{DeviceIdentifier.VendorId:X4};{DeviceIdentifier.ProductId:X4};{Path.Value}";
    }

    /// <summary>
    ///     Attempts to parse the value.
    /// </summary>
    /// <param name="value">The value to parse.</param>
    /// <param name="descriptor">The descriptor.</param>
    /// <returns></returns>
    public static bool TryParse(string value, out UsbDeviceDescriptor? descriptor)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            descriptor = null;
            return false;
        }

        return TryParse(value.AsSpan(), out descriptor);
    }

    /// <summary>
    ///     Attempts to parse the value.
    /// </summary>
    /// <param name="value">The value to parse.</param>
    /// <param name="descriptor">The descriptor.</param>
    /// <returns></returns>
    public static bool TryParse(ReadOnlySpan<char> value, out UsbDeviceDescriptor? descriptor)
    {
        // Holds the offsets of the first two ';' marks; the path is everything after the second,
        // so it may contain more ';'.
        Span<int> positions = stackalloc int[2];
        var index = value.IndexOf(';');

        if (index == -1)
        {
            descriptor = null;
            return false;
        }

        positions[0] = index;
        ++index;
        var nextIndex = value.Slice(index).IndexOf(';');

        if (nextIndex == -1)
        {
            descriptor = null;
            return false;
        }

        // nextIndex is relative to the slice, so adding it turns it into an offset in the whole
        // value.
        index += nextIndex;
        positions[1] = index;

        var start = 0;
        var length = positions[0];

        // A hex prefix such as "0x" or an empty field fails to parse and returns false.
        if (!uint.TryParse(
                value.Slice(start, length).ToString(),
                NumberStyles.HexNumber,
                CultureInfo.InvariantCulture,
                out var id))
        {
            descriptor = null;
            return false;
        }

        start = positions[0] + 1;
        length = positions[1] - start;
        if (!uint.TryParse(
                value.Slice(start, length).ToString(),
                NumberStyles.HexNumber,
                CultureInfo.InvariantCulture,
                out var cid))
        {
            descriptor = null;
            return false;
        }

        // The path must not be blank, since UsbDevicePath throws on whitespace, so "04D2;162E;"
        // returns false.
        start = positions[1] + 1;
        var path = value.Slice(start).ToString();
        if (string.IsNullOrWhiteSpace(path))
        {
            descriptor = null;
            return false;
        }

        descriptor = new UsbDeviceDescriptor(
            new UsbDeviceIdentifier(id, cid),
            new UsbDevicePath(path));

        return true;
    }
}
