/*
 * Wraps a non-negative rail location in millimetres as an immutable value with arithmetic,
 * conversions and tolerant equality. Add and Subtract return new instances, and each result passes
 * through the constructor's non-negative check. Addition that would go below zero therefore
 * throws, while subtraction clamps to zero first. The value converts implicitly to double, but
 * converting from double needs an explicit cast because that direction can throw.
 */
using System;
using System.Globalization;

namespace EvsaLix.Rasl
{
    public sealed class RailPosition : IEquatable<RailPosition>
    {
        public RailPosition(double locationInMillimeters)
        {
            if (locationInMillimeters < 0)
            {
                throw new ArgumentException("The location must be greater than 0");
            }

            Value = locationInMillimeters;
        }

        public double Value { get; }

        public bool Equals(RailPosition other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Positions within 0.001 mm count as equal, so 10.0 and 10.0004 are equal while 10.0
            // and 10.002 are not.
            return Math.Abs(Value - other.Value) < 0.001;
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || obj is RailPosition railPosition && Equals(railPosition);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>
        /// Adding a negative amount larger than Value gives a negative total, so this throws
        /// ArgumentException instead of clamping as Subtract does.
        /// </summary>
        public RailPosition Add(double value)
        {
            return new RailPosition(Value + value);
        }

        public RailPosition Add(RailPosition value)
        {
            return new RailPosition(Value + value.Value);
        }

        public static RailPosition operator +(RailPosition left, double right)
        {
            return left.Add(right);
        }

        public static RailPosition operator +(RailPosition left, RailPosition value)
        {
            return left.Add(value);
        }

        public RailPosition Subtract(double value)
        {
            // Clamps at zero, so 5 minus 8 yields position 0 instead of throwing.
            return new RailPosition(Math.Max(0, Value - value));
        }

        public RailPosition Subtract(RailPosition value)
        {
            return new RailPosition(Math.Max(0, Value - value.Value));
        }

        public static RailPosition operator -(RailPosition left, double right)
        {
            return left.Subtract(right);
        }

        public static RailPosition operator -(RailPosition left, RailPosition value)
        {
            return left.Subtract(value);
        }

        public static bool operator ==(RailPosition left, RailPosition right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(RailPosition left, RailPosition right)
        {
            return !Equals(left, right);
        }

        public static implicit operator double(RailPosition railPosition)
        {
            return railPosition.ToDouble();
        }

        /// <summary>
        /// Explicit because a negative double makes the constructor throw.
        /// </summary>
        public static explicit operator RailPosition(double location)
        {
            return FromDouble(location);
        }

        public static RailPosition FromDouble(double location)
        {
            return new RailPosition(location);
        }

        public double ToDouble()
        {
            return Value;
        }

        public override string ToString()
        {
            // Prints three decimals with group separators, so 1234.5 becomes 1,234.500.
            return Value.ToString("N3", CultureInfo.InvariantCulture);
        }
    }
}
