using System;
using EvsaLix.Configuration;
using MessagePack;

namespace EvsaLix.Usb;

/// <summary>
///     Defines a system path in which a USB device is connected too.  This value is system
///     dependent.
/// </summary>
[PersistenceSurrogate(typeof(UsbDevicePathPersistenceSurrogate))]
[MessagePackObject]
public sealed class UsbDevicePath : IEquatable<UsbDevicePath>
{
    /// <summary>
    /// Only for Empty, since the public constructor rejects blank values.
    /// </summary>
    private UsbDevicePath()
    {
        Value = string.Empty;
    }

    /// <summary>
    ///     Initializes a new instance of the <see cref="UsbDevicePath"/> class.
    /// </summary>
    /// <param name="value"></param>
    /// <exception cref="ArgumentException"></exception>
    [SerializationConstructor]
    public UsbDevicePath(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            throw new ArgumentException(
                "Value cannot be null or whitespace.",
                nameof(value));
        }

        Value = value;
    }

    /// <summary>
    ///     Gets the value.
    /// </summary>
    [Key(0)]
    public string Value { get; }

    /// <summary>
    ///     Determines whether the specified <see cref="T:System.Object" /> is equal to this instance.
    /// </summary>
    /// <param name="other">The other <see cref="UsbDevicePath" /> to use in the comparison.</param>
    /// <returns>
    ///     <see langword="true" /> if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise,
    ///     <see
    ///         langword="false" />
    ///     .
    /// </returns>
    public bool Equals(UsbDevicePath? other)
    {
        if (other is null)
        {
            return false;
        }

        // Paths compare without regard to case, so GetHashCode must use a case-insensitive hash
        // too.
        return ReferenceEquals(this, other) ||
               string.Equals(Value, other.Value, StringComparison.OrdinalIgnoreCase);
    }

    /// <inheritdoc />
    public override string ToString()
    {
        return Value;
    }

    /// <summary>
    ///     Creates a new instance from a <see cref="string"/>.
    /// </summary>
    /// <param name="value">The string value.</param>
    /// <returns></returns>
    public static UsbDevicePath FromString(string value)
    {
        return new UsbDevicePath(value);
    }

    /// <summary>
    ///     Provides implicit conversion between a <see cref="UsbDevicePath"/> and a <see cref="string"/>.
    /// </summary>
    /// <param name="usbDevicePath">The usb device path.</param>
    /// <returns></returns>
    public static implicit operator string(UsbDevicePath usbDevicePath) =>
        usbDevicePath.ToString();

    /// <summary>
    ///     Provides explicit conversion between a <see cref="string"/> and a <see cref="UsbDevicePath"/>.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns></returns>
    public static explicit operator UsbDevicePath(string value) => FromString(value);

    /// <summary>
    ///     Provides an instance that represents an empty device path.   This is used primarily for persistence
    ///     purposes and should not be used as a real path of a physical device.
    /// </summary>
    public static readonly UsbDevicePath Empty = new();

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is UsbDevicePath other && Equals(other);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Case-insensitive to stay consistent with Equals.
        return Value?.GetCaseInsensitiveHashCode() ?? 0;
    }

    /// <summary>
    ///     Compares two <see cref="UsbDevicePath"/> for equality.
    /// </summary>
    /// <param name="left">The left item.</param>
    /// <param name="right">The right item.</param>
    /// <returns></returns>
    public static bool operator ==(UsbDevicePath left, UsbDevicePath? right) => Equals(left, right);

    /// <summary>
    ///     Compares two <see cref="UsbDevicePath"/> for inequality.
    /// </summary>
    /// <param name="left">The left item.</param>
    /// <param name="right">The right item.</param>
    /// <returns></returns>
    public static bool operator !=(UsbDevicePath left, UsbDevicePath? right) => !Equals(left, right);
}
