namespace EvsaLix.Results.Apertures
{
  using System;

  using MessagePack;
  using MessagePack.Formatters;

  /// <summary>Represents a name for a <see cref="IAperture" />.</summary>
  /// <seealso cref="System.IEquatable{ApertureName}" />
  /// <seealso cref="System.IComparable{ApertureName}" />
  [MessagePackFormatter(typeof(ApertureName.ApertureNameMessagePackFormatter))]
  public class ApertureName : IEquatable<ApertureName>, IComparable<ApertureName>
  {
    /// <summary>The aperture name with a null value.</summary>
    public static readonly ApertureName Empty = new ApertureName();

    /// <summary>
    /// The Full frame aperture
    /// </summary>
    public static readonly ApertureName Full = "Full Frame";

    /// <summary>Initializes a new instance of the <see cref="ApertureName" /> class.</summary>
    /// <param name="name">The aperture name.</param>
    /// <exception cref="System.ArgumentException">Value cannot be null or whitespace. - name</exception>
    [SerializationConstructor]
    public ApertureName(string name)
    {
      // Public construction rejects null, empty and whitespace names. Only the private constructor
      // can make the empty Empty value.
      if (string.IsNullOrWhiteSpace(name))
      {
        throw new ArgumentException("Value cannot be null or whitespace.", nameof(name));
      }

      Value = name;
    }

    /// <summary>
    /// Used only for Empty. It bypasses the whitespace check so an empty Value can exist as a
    /// sentinel.
    /// </summary>
    private ApertureName()
    {
      Value = string.Empty;
    }

    /// <summary>
    /// The string representation of the aperture.
    /// </summary>
    [Key(0)]
    public string Value { get; }

    /// <summary>
    /// Indicates whether the current aperture name has the same value as the specified name.
    /// </summary>
    /// <param name="other">The aperture name to test.</param>
    /// <returns><b>true</b> if the current instance is equal to the aperture name; otherwise, <b>false</b>.</returns>
    public bool Equals(ApertureName other)
    {
      if (other is null)
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      // Ordinal comparison makes names case-sensitive: "Full Frame" and "full frame" are different
      // apertures.
      return string.Equals(Value, other.Value, StringComparison.Ordinal);
    }

    /// <summary>Indicates whether this instance and a specified object are equal.</summary>
    /// <param name="obj">The aperture name to test.</param>
    /// <returns><b>true</b> if the current instance is equal to the aperture name; otherwise, <b>false</b>.</returns>
    public override bool Equals(object? obj)
    {
      return ReferenceEquals(this, obj) || obj is ApertureName other && Equals(other);
    }

    /// <summary>
    /// Returns an <see cref="ApertureName" /> from a string.
    /// </summary>
    /// <param name="identifier">The name to convert.</param>
    /// <returns>Aperture name.</returns>
    public static ApertureName FromString(string identifier)
    {
      return new ApertureName(identifier);
    }

    /// <summary>Returns the hash code for this aperture name.</summary>
    /// <returns>A 32-bit signed integer hash code.</returns>
    public override int GetHashCode()
    {
      // A case-insensitive hash still agrees with ordinal equality. Strings that are ordinally
      // equal always share this hash; names that differ only by case share a bucket but compare
      // unequal.
      return Value == null ? 0 : Value.GetCaseInsensitiveHashCode();
    }

    /// <summary>Special == to see if two aperture names are equal.</summary>
    /// <param name="left">Left side of comparison.</param>
    /// <param name="right">Right side to compare.</param>
    /// <returns>True if <paramref name="left" /> equals <paramref name="right" />.</returns>
    public static bool operator ==(ApertureName left, ApertureName right)
    {
      // Static object.Equals handles nulls on both sides, then calls the override above.
      return Equals(left, right);
    }

    /// <summary>Performs an implicit conversion from <see cref="string" /> to <see cref="ApertureName" />.</summary>
    /// <param name="identifier">The aperture name.</param>
    /// <returns>Aperture name.</returns>
    public static implicit operator ApertureName(string identifier)
    {
      // Throws ArgumentException for null or whitespace, because it goes through the public
      // constructor.
      return FromString(identifier);
    }

    /// <summary>Performs an implicit conversion from <see cref="ApertureName" /> to <see cref="string" />.</summary>
    /// <param name="identifier">The aperture name.</param>
    /// <returns>Aperture string representation.</returns>
    public static implicit operator string(ApertureName identifier)
    {
      return identifier.Value;
    }

    /// <summary>Special != to see if two aperture names are not equal.</summary>
    /// <param name="left">Left side of comparison.</param>
    /// <param name="right">Right side to compare.</param>
    /// <returns>True if <paramref name="left" /> does not equal <paramref name="right" />.</returns>
    public static bool operator !=(ApertureName left, ApertureName right)
    {
      return !Equals(left, right);
    }

    /// <summary>Returns the aperture name value.</summary>
    /// <returns>A string.</returns>
    public override string ToString()
    {
      return Value;
    }

    /// <summary>Compares the current instance with another object of the same type and returns an integer that
    /// indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other
    /// object.</summary>
    /// <param name="other">An object to compare with this instance.</param>
    /// <returns>A 32-bit signed integer that indicates the relative order of the objects being compared.</returns>
    public int CompareTo(ApertureName other)
    {
      // Ordinal ordering is consistent with Equals, so equal names compare as 0.
      return string.CompareOrdinal(Value, other.Value);
    }

    /// <summary>
    /// Null sorts before any non-null name; two nulls are not less than each other.
    /// </summary>
    public static bool operator <(ApertureName left, ApertureName right)
    {
      if ((object)left == null)
      {
        return (object)right != null;
      }
      return left.CompareTo(right) < 0;
    }

    /// <summary>
    /// Null is less than or equal to anything, including another null.
    /// </summary>
    public static bool operator <=(ApertureName left, ApertureName right)
    {
      if ((object)left != null)
      {
        return left.CompareTo(right) <= 0;
      }
      return true;
    }

    /// <summary>
    /// Null is never greater than anything.
    /// </summary>
    public static bool operator >(ApertureName left, ApertureName right)
    {
      if ((object)left != null)
      {
        return left.CompareTo(right) > 0;
      }
      return false;
    }

    /// <summary>
    /// Null is greater than or equal only to another null.
    /// </summary>
    public static bool operator >=(ApertureName left, ApertureName right)
    {
      if ((object)left == null)
      {
        return (object)right == null;
      }
      return left.CompareTo(right) >= 0;
    }

    private class ApertureNameMessagePackFormatter : IMessagePackFormatter<ApertureName>
    {
      public void Serialize(ref MessagePackWriter writer, ApertureName value, MessagePackSerializerOptions options)
      {
        if (value is null)
        {
          // A null reference is written as nil so it round-trips back to null.
          writer.WriteNil();
          return;
        }

        // Written as a bare string rather than an array, even though Value carries Key(0).
        writer.Write(value.Value);
      }

      public ApertureName Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
      {
        if (reader.TryReadNil())
        {
          // ReSharper disable once AssignNullToNotNullAttribute
          return null;
        }

        // Steps the depth counter so the serializer's nesting limit applies, then restores it
        // after the read.
        options.Security.DepthStep(ref reader);
        string value = reader.ReadString();
        reader.Depth--;

        // Empty or nil-string payloads map to Empty, because the public constructor would throw on
        // them. A whitespace-only string still throws through FromString.
        return string.IsNullOrEmpty(value) ? Empty : FromString(value);
      }
    }
  }
}
