namespace EvsaLix.Profiling
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Represents a strongly-typed identifier for pooled memory instances, used to correlate return messages with the
    /// originating pool instance. Encapsulates either a string or a <see cref="Guid"/> as the underlying value.
    /// </summary>
    public sealed class PooledMemoryIdentifier : IEquatable<PooledMemoryIdentifier>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PooledMemoryIdentifier"/> class using the specified string value.
        /// </summary>
        /// <param name="identifier">The string to represent as a pooled memory identifier.</param>
        public PooledMemoryIdentifier(string identifier)
        {
            // The assert stops debug builds at the faulty call site; the check below still throws
            // in release builds.
            Debug.Assert(!string.IsNullOrWhiteSpace(identifier));
            if(string.IsNullOrWhiteSpace(identifier))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(identifier));
            }

            // After construction Value is never null, empty or whitespace.
            Value = identifier;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PooledMemoryIdentifier"/> class using the specified <see cref="Guid"/> value.
        /// The value is converted to its string representation.
        /// </summary>
        /// <param name="identifier">The <see cref="Guid"/> to represent as a pooled memory identifier.</param>
        public PooledMemoryIdentifier(Guid identifier) : this(identifier.ToString())
        {
        }

        /// <summary>
        /// Gets the underlying string value of this pooled memory identifier.
        /// </summary>
        /// <remarks>
        /// The value may represent a human-readable text or the string form of a globally unique identifier (<see cref="Guid"/>),
        /// depending on how the identifier was created. This property provides access to the encapsulated string representation
        /// regardless of its original type.
        /// </remarks>
        public string Value { get; }

        /// <summary>
        /// Determines whether the specified <see cref="PooledMemoryIdentifier"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="PooledMemoryIdentifier"/> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified instance has the same underlying value; otherwise, <c>false</c>.</returns>
        public bool Equals(PooledMemoryIdentifier other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The comparison is ordinal and ignores case, so "Pool-A" equals "pool-a". A Guid-made
            // identifier, stored in lower-case form by Guid.ToString, also equals the upper-case
            // text of the same Guid.
            return String.Equals(this.Value, other.Value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns><c>true</c> if the specified object is a <see cref="PooledMemoryIdentifier"/> with the same underlying value; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            // Only another identifier can be equal; a plain string with the same text is not, even
            // though one converts implicitly to string.
            return ReferenceEquals(this, obj) ||
                   obj is PooledMemoryIdentifier other && this.Equals(other);
        }

        /// <summary>
        /// Returns the hash code for this <see cref="PooledMemoryIdentifier"/> instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance, or <c>0</c> if the underlying value is <c>null</c>.</returns>
        public override int GetHashCode()
        {
            if (this.Value == null)
            {
                return 0;
            }

            // The hash must ignore case as well, so that identifiers equal under the
            // case-insensitive comparison always produce the same hash code.
            return this.Value.GetCaseInsensitiveHashCode();
        }

        /// <summary>
        /// Determines whether two specified <see cref="PooledMemoryIdentifier"/> instances have the same underlying value.
        /// </summary>
        /// <param name="left">The first <see cref="PooledMemoryIdentifier"/> to compare, or <c>null</c>.</param>
        /// <param name="right">The second <see cref="PooledMemoryIdentifier"/> to compare, or <c>null</c>.</param>
        /// <returns><c>true</c> if <paramref name="left"/> and <paramref name="right"/> are equal; otherwise, <c>false</c>.</returns>
        public static bool operator ==(PooledMemoryIdentifier left, PooledMemoryIdentifier right)
        {
            // The static object.Equals handles null on either side before calling the override, so
            // two null identifiers are equal and null never equals an instance.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified <see cref="PooledMemoryIdentifier"/> instances have different underlying values.
        /// </summary>
        /// <param name="left">The first <see cref="PooledMemoryIdentifier"/> to compare, or <c>null</c>.</param>
        /// <param name="right">The second <see cref="PooledMemoryIdentifier"/> to compare, or <c>null</c>.</param>
        /// <returns><c>true</c> if <paramref name="left"/> and <paramref name="right"/> are not equal; otherwise, <c>false</c>.</returns>
        public static bool operator !=(PooledMemoryIdentifier left, PooledMemoryIdentifier right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Implicitly converts a <see cref="PooledMemoryIdentifier"/> to its string representation.
        /// </summary>
        /// <param name="identifier">The <see cref="PooledMemoryIdentifier"/> to convert.</param>
        /// <returns>The underlying <see cref="string"/> value, or <c>null</c> if the identifier itself is <c>null</c>.</returns>
        public static implicit operator string(PooledMemoryIdentifier identifier)
        {
            // Implicit so an identifier can go wherever a string is expected; a null identifier
            // becomes a null string instead of throwing.
            return identifier?.Value;
        }

        /// <summary>
        /// Explicitly converts a string to a <see cref="PooledMemoryIdentifier"/>.
        /// </summary>
        /// <param name="identifier">The string value to convert into a <see cref="PooledMemoryIdentifier"/>.</param>
        /// <returns>A new <see cref="PooledMemoryIdentifier"/> with the specified value.</returns>
        public static explicit operator PooledMemoryIdentifier(string identifier)
        {
            // Explicit because this conversion can throw ArgumentException for null, empty or
            // whitespace text.
            return FromString(identifier);
        }

        /// <summary>
        /// Creates a <see cref="PooledMemoryIdentifier"/> from a string value.
        /// </summary>
        /// <param name="identifier">The string to convert.</param>
        /// <returns>A new <see cref="PooledMemoryIdentifier"/> wrapping the specified string.</returns>
        /// <exception cref="ArgumentException">Is <c>null</c>, empty, or consists only of whitespace.</exception>
        public static PooledMemoryIdentifier FromString(string identifier)
        {
            return new PooledMemoryIdentifier(identifier);
        }

        /// <summary>
        /// Creates a <see cref="PooledMemoryIdentifier"/> from a <see cref="Guid"/> value.
        /// </summary>
        /// <param name="identifier">The GUID to convert.</param>
        /// <returns>A new <see cref="PooledMemoryIdentifier"/> wrapping the string representation of the specified <see cref="Guid"/>.</returns>
        public static PooledMemoryIdentifier FromGuid(Guid identifier)
        {
            // The Guid is kept in string form, so FromGuid(g) equals FromString(g.ToString()).
            return new PooledMemoryIdentifier(identifier);
        }

        /// <summary>
        /// Returns the string representation of the identifier.
        /// </summary>
        /// <returns>The underlying string value of the identifier.</returns>
        public override string ToString()
        {
            return this.Value;
        }
    }
}
