/*
 * Pairs a minimum and a maximum RailPosition as an immutable range that compares by value.
 * Equality delegates to RailPosition, so two ranges are equal when each pair of ends lies within
 * that type's 0.001 mm tolerance.
 */
using System;

namespace EvsaLix.Rasl
{
    public sealed class RailRange : IEquatable<RailRange>
    {
        public RailRange(RailPosition minimum, RailPosition maximum)
        {
            // Null ends are rejected here, so both properties are non-null on every constructed
            // range.
            Minimum = minimum ?? throw new ArgumentNullException(nameof(minimum));
            Maximum = maximum ?? throw new ArgumentNullException(nameof(maximum));
        }

        public RailPosition Minimum { get; }

        public RailPosition Maximum { get; }

        public bool Equals(RailRange other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Equals(Minimum, other.Minimum) && Equals(Maximum, other.Maximum);
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || obj is RailRange railRange && Equals(railRange);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying the first hash by 397 before the XOR keeps a range and its swapped
                // counterpart from producing the same hash. Unchecked lets the product wrap on
                // overflow instead of throwing in a checked build.
                return ((Minimum != null ? Minimum.GetHashCode() : 0) * 397) ^ (Maximum != null ? Maximum.GetHashCode() : 0);
            }
        }

        public static bool operator ==(RailRange left, RailRange right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(RailRange left, RailRange right)
        {
            return !Equals(left, right);
        }
    }
}
