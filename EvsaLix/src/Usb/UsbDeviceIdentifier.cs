using System;
using EvsaLix.Configuration;
using MessagePack;

namespace EvsaLix.Usb;

/// <summary>
///     Defines an identifier that may be used to find a USB device through search mechanisms.
/// </summary>
[PersistenceSurrogate(typeof(UsbDeviceIdentifierPersistenceSurrogate))]
[MessagePackObject]
public sealed class UsbDeviceIdentifier : IEquatable<UsbDeviceIdentifier>
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="UsbDeviceIdentifier"/> class.
    /// </summary>
    /// <param name="vendorId">The vendor id.</param>
    /// <param name="productId">The product id.</param>
    [SerializationConstructor]
    public UsbDeviceIdentifier(uint vendorId, uint productId)
    {
        // Any uint is accepted, zero included; no range check is made.
        VendorId = vendorId;
        ProductId = productId;
    }

    /// <summary>
    ///     Gets the vendor id.
    /// </summary>
    [Key(0)]
    public uint VendorId { get; }

    /// <summary>
    ///     Gets the product id.
    /// </summary>
    [Key(1)]
    public uint ProductId { get; }

    /// <summary>
    ///     Determines whether the specified <see cref="T:System.Object" /> is equal to this instance.
    /// </summary>
    /// <param name="other">The other <see cref="UsbDeviceIdentifier" /> to use in the comparison.</param>
    /// <returns>
    ///     <see langword="true" /> if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise,
    ///     <see
    ///         langword="false" />
    ///     .
    /// </returns>
    public bool Equals(UsbDeviceIdentifier? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Compares both ids by value, so separate instances with equal ids are equal.
        return VendorId == other.VendorId && ProductId == other.ProductId;
    }

    /// <inheritdoc />
    public override string ToString() => $"VendorId={VendorId};ProductId={ProductId}";
    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is UsbDeviceIdentifier other && Equals(other);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return HashCode.Combine(VendorId, ProductId);
    }

    /// <summary>
    ///     Compares two <see cref="UsbDeviceIdentifier"/> for equality.
    /// </summary>
    /// <param name="left">The left item.</param>
    /// <param name="right">The right item.</param>
    /// <returns></returns>
    public static bool operator ==(UsbDeviceIdentifier left, UsbDeviceIdentifier? right) => Equals(left, right);

    /// <summary>
    ///     Compares two <see cref="UsbDeviceIdentifier"/> for inequality.
    /// </summary>
    /// <param name="left">The left item.</param>
    /// <param name="right">The right item.</param>
    /// <returns></returns>
    public static bool operator !=(UsbDeviceIdentifier left, UsbDeviceIdentifier? right) => !Equals(left, right);
}
