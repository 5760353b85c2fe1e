using System;
using System.Globalization;
using EvsaLix.Configuration;
using MessagePack;

namespace EvsaLix;

/// <summary>
///     A serial number used for physical assets, such as machine, camera, etc.
/// </summary>
[PersistenceSurrogate(typeof(SerialNumberPersistenceSurrogate))]
[MessagePackObject]
public sealed class SerialNumber : IEquatable<SerialNumber>, IComparable<SerialNumber>, IComparable
{
    /// <summary>
    ///     Represents an empty serial number.  This is mostly reserved for persistence purposes.
    /// </summary>
    public static readonly SerialNumber Empty = new();

    /// <summary>
    /// Only for the Empty instance, which is the only way to get an empty Value because the public
    /// constructor rejects it.
    /// </summary>
    private SerialNumber()
    {
        Value = string.Empty;
    }

    /// <summary>
    ///     Initializes a new instance of the <see cref="SerialNumber"/> class.
    /// </summary>
    /// <param name="value">The serial value.</param>
    /// <exception cref="ArgumentException"></exception>
    [SerializationConstructor]
    public SerialNumber(string value)
    {
        // Null, empty or whitespace-only values throw, so every instance but Empty carries visible
        // text.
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

    /// <inheritdoc />
    public int CompareTo(object? obj)
    {
        // Ordinal and case-sensitive, unlike Equals, which ignores case, so "ab" and "AB" are
        // equal yet do not compare as 0. A non-SerialNumber object compares like null, and a null
        // Value sorts before any string.
        return string.CompareOrdinal(Value, (obj as SerialNumber)?.Value);
    }

    /// <inheritdoc />
    public int CompareTo(SerialNumber? other)
    {
        return string.CompareOrdinal(Value, other?.Value);
    }

    /// <summary>
    ///     Determines whether the specified <see cref="T:System.Object" /> is equal to this instance.
    /// </summary>
    /// <param name="other">The other <see cref="SerialNumber" /> to use in the comparison.</param>
    /// <returns>
    ///     <see langword="true" /> if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise,
    ///     <see
    ///         langword="false" />
    ///     .
    /// </returns>
    public bool Equals(SerialNumber? other)
    {
        if (other is null)
        {
            return false;
        }

        // Equality ignores case, so "abc123" equals "ABC123"; GetHashCode must stay
        // case-insensitive to match.
        return ReferenceEquals(this, other) || string.Equals(Value, other.Value, StringComparison.OrdinalIgnoreCase);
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
    public static SerialNumber FromString(string value)
    {
        return new SerialNumber(value);
    }

    /// <summary>
    ///     Provides implicit conversion between a <see cref="SerialNumber"/> and a <see cref="string"/>.
    /// </summary>
    /// <param name="serialNumber">The serial number.</param>
    /// <returns></returns>
    public static implicit operator string(SerialNumber serialNumber) =>
        serialNumber.ToString();

    /// <summary>
    ///     Provides explicit conversion between a <see cref="string"/> and a <see cref="SerialNumber"/>.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns></returns>
    public static explicit operator SerialNumber(string value) => FromString(value);

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is SerialNumber other && Equals(other);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Case-insensitive hash so values equal under OrdinalIgnoreCase hash alike.
        return Value?.GetCaseInsensitiveHashCode() ?? 0;
    }

    /// <summary>
    ///     Compares two <see cref="SerialNumber"/> for equality.
    /// </summary>
    /// <param name="left">The left item.</param>
    /// <param name="right">The right item.</param>
    /// <returns></returns>
    public static bool operator ==(SerialNumber? left, SerialNumber? right) => Equals(left, right);

    /// <summary>
    ///     Compares two <see cref="SerialNumber"/> for inequality.
    /// </summary>
    /// <param name="left">The left item.</param>
    /// <param name="right">The right item.</param>
    /// <returns></returns>
    public static bool operator !=(SerialNumber? left, SerialNumber? right) => !Equals(left, right);

    /// <summary>
    ///     Creates a <see cref="SerialNumber"/> from an <see cref="int"/>.
    /// </summary>
    /// <param name="serialNumber">The serial number.</param>
    /// <returns></returns>
    public static SerialNumber FromInt32(int serialNumber) =>
        new(serialNumber.ToString(CultureInfo.InvariantCulture));

    /// <summary>
    ///     Compares two <see cref="SerialNumber"/> for less than.
    /// </summary>
    /// <param name="left">The left item.</param>
    /// <param name="right">The right item.</param>
    /// <returns></returns>
    public static bool operator <(SerialNumber? left, SerialNumber? right)
    {
        // Null sorts below any instance: null < x is true, and null < null is false.
        return left is not null ? left.CompareTo(right) < 0 : right is not null;
    }

    /// <summary>
    ///     Compares two <see cref="SerialNumber"/> for less than or equal.
    /// </summary>
    /// <param name="left">The left item.</param>
    /// <param name="right">The right item.</param>
    /// <returns></returns>


    public static bool operator <=(SerialNumber? left, SerialNumber? right)
    {
        // Null is less than or equal to everything, null included.
        return left is null || left.CompareTo(right) <= 0;
    }

    /// <summary>
    ///     Compares two <see cref="SerialNumber"/> for greater than.
    /// </summary>
    /// <param name="left">The left item.</param>
    /// <param name="right">The right item.</param>
    /// <returns></returns>
    public static bool operator >(SerialNumber? left, SerialNumber? right)
    {
        // Null is never greater than anything.
        return left is not null && left.CompareTo(right) > 0;
    }

    /// <summary>
    ///     Compares two <see cref="SerialNumber"/> for greater than or equal.
    /// </summary>
    /// <param name="left">The left item.</param>
    /// <param name="right">The right item.</param>
    /// <returns></returns>
    public static bool operator >=(SerialNumber? left, SerialNumber? right)
    {
        // Null is greater than or equal to only null.
        return left is not null ? left.CompareTo(right) >= 0 : right is null;
    }
}
