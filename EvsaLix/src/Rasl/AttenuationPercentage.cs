/*
 * Holds an attenuation level as a fraction from 0 to 1, created only through static factories that
 * take either a 0–100 percentage or an already normalized fraction. Instances are immutable,
 * compare by exact double value, and convert implicitly to that fraction for direct use in
 * arithmetic.
 */
using System;
using System.Globalization;

namespace EvsaLix.Rasl
{
    public sealed class AttenuationPercentage : IEquatable<AttenuationPercentage>
    {
        /// <summary>
        /// Private, so every instance comes from a factory. This range check is the only one on the
        /// FromNormalizedPercentage path and a second check on the FromPercentage paths.
        /// </summary>
        private AttenuationPercentage(double normalizedPercentage)
        {
            if (normalizedPercentage < 0 || normalizedPercentage > 1)
            {
                throw new ArgumentException("The normalized percentage must be a value between 0 and 1 inclusive");
            }

            Value = normalizedPercentage;
        }

        public double Value { get; }

        public bool Equals(AttenuationPercentage other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Exact comparison: FromPercentage(50) and FromPercentage(50.0) both store 0.5 and are
            // equal, but fractions reached through different arithmetic can differ in the last bit
            // and compare unequal.
            return Value.Equals(other.Value);
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || obj is AttenuationPercentage attenuationPercentage && Equals(attenuationPercentage);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public static bool operator ==(AttenuationPercentage left, AttenuationPercentage right)
        {
            // Static object.Equals returns true for two nulls and false for exactly one null;
            // otherwise it calls the overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(AttenuationPercentage left, AttenuationPercentage right)
        {
            return !Equals(left, right);
        }

        public static implicit operator double(AttenuationPercentage attenuationPercentage)
        {
            return attenuationPercentage.ToDouble();
        }

        public double ToDouble()
        {
            return Value;
        }

        public override string ToString()
        {
            // The P format multiplies by 100 and shows two decimals, so a stored 0.5 prints as
            // 50.00 %.
            return Value.ToString("P", CultureInfo.InvariantCulture);
        }

        public static AttenuationPercentage FromPercentage(int percentage)
        {
            if (percentage < 0 || percentage > 100)
            {
                throw new ArgumentException("The percentage must be a value between 0 and 100 inclusive");
            }

            // Dividing by 100.0 rather than 100 forces floating-point division, so 25 becomes 0.25
            // instead of truncating to 0.
            return new AttenuationPercentage(percentage / 100.0);
        }

        public static AttenuationPercentage FromPercentage(double percentage)
        {
            if (percentage < 0 || percentage > 100)
            {
                throw new ArgumentException("The percentage must be a value between 0 and 100 inclusive");
            }

            return new AttenuationPercentage(percentage / 100.0);
        }

        public static AttenuationPercentage FromNormalizedPercentage(double normalizedPercentage)
        {
            return new AttenuationPercentage(normalizedPercentage);
        }
    }
}
