using System;
using EvsaLix.Results.Apertures;
using MessagePack;

namespace EvsaLix.Results
{
    /// <summary>
    /// Identifies one value of a result: the result together with the aperture it was calculated for.
    /// </summary>
    [MessagePackObject]
    public sealed class ResultValueIdentifier : IEquatable<ResultValueIdentifier>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultValueIdentifier"/> class.
        /// </summary>
        /// <param name="resultIdentifier">The result</param>
        /// <param name="apertureName">The aperture the value belongs to</param>
        [SerializationConstructor]
        public ResultValueIdentifier(ResultIdentifier resultIdentifier, ApertureName apertureName)
        {
            ResultIdentifier = resultIdentifier;
            ApertureName = apertureName;
        }

        /// <summary>
        /// The result.
        /// </summary>
        [Key(0)]
        public ResultIdentifier ResultIdentifier { get; }

        /// <summary>
        /// The aperture.
        /// </summary>
        [Key(1)]
        public ApertureName ApertureName { get; }

        /// <inheritdoc />
        public bool Equals(ResultValueIdentifier other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Each part compares as its own type does: the result ignoring case, the aperture
            // ordinally.
            return Equals(ResultIdentifier, other.ResultIdentifier) && Equals(ApertureName, other.ApertureName);
        }

        /// <inheritdoc />
        public override bool Equals(object obj) => Equals(obj as ResultValueIdentifier);

        /// <inheritdoc />
        public override int GetHashCode() => HashCode.Combine(ResultIdentifier, ApertureName);

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==(ResultValueIdentifier left, ResultValueIdentifier right) => Equals(left, right);

        /// <summary>
        /// Inequality operator
        /// </summary>
        public static bool operator !=(ResultValueIdentifier left, ResultValueIdentifier right) => !Equals(left, right);

        /// <inheritdoc />
        public override string ToString() => $"{ResultIdentifier}, Aperture={ApertureName}";
    }
}
