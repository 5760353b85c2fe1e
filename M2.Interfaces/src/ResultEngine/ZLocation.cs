using System;

namespace M2.Interfaces.ResultEngine
{
	public class ZLocation : IEquatable<ZLocation>
	{
		public ZLocation(double value)
		{
			Value = value;
		}

		public double Value { get; }

		public bool Equals(ZLocation other)
		{
			if (other is null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}
			// Equality allows an absolute tolerance of 1e-4. For example, 1.00000 equals 1.00005,
			// but 1.0 does not equal 1.0002.
			return Math.Abs(Value - other.Value) < 1e-4;
		}

		public override bool Equals(object obj)
		{
			if (obj is null)
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			if (obj.GetType() != GetType())
			{
				return false;
			}
			return Equals((ZLocation) obj);
		}

		public override int GetHashCode()
		{
			// Values equal within the tolerance must share a hash code, and tolerance equality
			// cannot be bucketed consistently, so a constant is returned.
			return 0;
		}

		public static bool operator ==(ZLocation left, ZLocation right)
		{
			// The static object.Equals handles nulls: two nulls are equal, and one null is not.
			return Equals(left, right);
		}

		/// <summary>
		/// Converting a null ZLocation throws NullReferenceException.
		/// </summary>
		public static implicit operator double(ZLocation zLocation)
		{
			return zLocation.Value;
		}

		public static bool operator !=(ZLocation left, ZLocation right)
		{
			return !Equals(left, right);
		}
	}
}
