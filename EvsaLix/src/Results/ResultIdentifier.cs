using System;
using EvsaLix.Results.Apertures;
using MessagePack;
using MessagePack.Formatters;

namespace EvsaLix.Results
{
    /// <summary>
    /// Identifies a result.
    /// </summary>
    [MessagePackFormatter(typeof(ResultIdentifier.ResultIdentifierFormatter))]
    public sealed class ResultIdentifier : IEquatable<ResultIdentifier>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultIdentifier"/> class.
        /// </summary>
        /// <param name="name">The result name</param>
        /// <exception cref="ArgumentException">Thrown when the name is an empty string</exception>
        public ResultIdentifier(string name)
        {
            // Names must be non-blank, so every constructed identifier has a usable Name for
            // hashing and serialization.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(name));
            }

            Name = name;
        }

        /// <summary>
        /// The name of the result.
        /// </summary>
        public string Name { get; }

        /// <inheritdoc />
        public bool Equals(ResultIdentifier other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Matching ignores case, so "peakLoc" and "PEAKLOC" name the same result; the
            // case-insensitive hash keeps dictionary lookups consistent with this.
            return string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        /// <inheritdoc />
        public override bool Equals(object obj) => Equals(obj as ResultIdentifier);

        /// <inheritdoc />
        public override int GetHashCode() => Name?.GetCaseInsensitiveHashCode() ?? 0;

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==(ResultIdentifier left, ResultIdentifier right) => Equals(left, right);

        /// <summary>
        /// Inequality operator
        /// </summary>
        public static bool operator !=(ResultIdentifier left, ResultIdentifier right) => !Equals(left, right);

        /// <summary>
        /// Constructs a full value identifier from this instance for the given aperture.
        /// </summary>
        /// <param name="apertureName">the aperture name</param>
        /// <returns>the corresponding full <see cref="ResultValueIdentifier"/></returns>
        public ResultValueIdentifier ForAperture(ApertureName apertureName) => new ResultValueIdentifier(this, apertureName);

        /// <summary>
        /// Implicit conversion from string to identifier.
        /// </summary>
        public static implicit operator ResultIdentifier(string name) => FromString(name);

        /// <summary>
        /// Converts a string into its corresponding identifier.
        /// </summary>
        public static ResultIdentifier FromString(string name) => new ResultIdentifier(name);

        /// <inheritdoc />
        public override string ToString() => $"Name={Name}";

        /// <summary>
        /// Identifiers travel as a bare MessagePack string instead of a map, keeping the payload to
        /// the name alone.
        /// </summary>
        private class ResultIdentifierFormatter : IMessagePackFormatter<ResultIdentifier>
        {
            /// <inheritdoc />
            public void Serialize(ref MessagePackWriter writer, ResultIdentifier value, MessagePackSerializerOptions options)
            {
                // A null identifier is written as nil, which Deserialize reads back as null.
                if (value == null)
                {
                    writer.WriteNil();
                    return;
                }

                writer.Write(value.Name);
            }

            /// <inheritdoc />
            public ResultIdentifier Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
            {
                // A nil token gives back a null identifier, since the constructor would reject an
                // empty name.
                if (reader.TryReadNil())
                {
                    return null;
                }

                // The depth step and the decrement must stay paired so nested reads stay inside
                // the serializer's depth limit.
                options.Security.DepthStep(ref reader);
                var name = reader.ReadString();
                reader.Depth--;
                // A string that is empty or whitespace still goes through the constructor and
                // throws ArgumentException.
                return new ResultIdentifier(name);
            }
        }
    }

    /// <summary>
    /// Extensions for <see cref="ResultIdentifier" />
    /// </summary>
    public static class ResultIdentifierExtensions
    {
        /// <summary>
        /// Constructs a value identifier for the full aperture based on this result identifier.
        /// </summary>
        /// <param name="identifier">the result identifier</param>
        /// <returns>a full value identifier</returns>
        public static ResultValueIdentifier ForFullAperture(this ResultIdentifier identifier) =>
            identifier.ForAperture(ApertureName.Full);
    }
}
