/*
 * String key for a calculation setting; the generic subclass tags it with the setting's value
 * type. Equals(object) and == also require the same runtime type, so
 * CalculationSettingKey<int>("x") != CalculationSettingKey<string>("x"). The typed
 * Equals(CalculationSettingKey) compares strings only. Comparison is ordinal, and a null key sorts
 * before every key.
 */
using System;
using JetBrains.Annotations;

namespace EvsaLix.Results
{
	[PublicAPI]
	public class CalculationSettingKey<T> : CalculationSettingKey
	{
		public CalculationSettingKey(string key)
			: base(key)
		{
		}
	}

	[PublicAPI]
	public class CalculationSettingKey : IEquatable<CalculationSettingKey>, IComparable<CalculationSettingKey>
	{
		public string Value { get; }

		internal CalculationSettingKey(string key)
		{
			// Null, empty and whitespace-only keys throw.
			if (string.IsNullOrWhiteSpace(key))
			{
				throw new ArgumentException("Value cannot be null or whitespace.", "key");
			}
			Value = key;
		}

		public int CompareTo(CalculationSettingKey other)
		{
			if ((object)this == other)
			{
				return 0;
			}
			if ((object)other == null)
			{
				// Any key sorts after null.
				return 1;
			}
			return string.Compare(Value, other.Value, StringComparison.Ordinal);
		}

		public bool Equals(CalculationSettingKey other)
		{
			if ((object)other == null)
			{
				return false;
			}
			if ((object)this == other)
			{
				return true;
			}
			// String == is ordinal and case-sensitive, so "Gain" and "gain" differ.
			return Value == other.Value;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (this == obj)
			{
				return true;
			}
			// Compares exact runtime types, so a key typed for a different value type is never
			// equal.
			if (obj.GetType() != GetType())
			{
				return false;
			}
			return Equals((CalculationSettingKey)obj);
		}

		public override int GetHashCode()
		{
			// The case-insensitive hash still gives equal hashes for equal keys.
			return Value?.GetCaseInsensitiveHashCode() ?? 0;
		}

		public override string ToString()
		{
			return Value;
		}

		public static bool operator ==(CalculationSettingKey left, CalculationSettingKey right)
		{
			return object.Equals(left, right);
		}

		public static bool operator !=(CalculationSettingKey left, CalculationSettingKey right)
		{
			return !object.Equals(left, right);
		}

		public static bool operator <(CalculationSettingKey left, CalculationSettingKey right)
		{
			if (left != null)
			{
				return left.CompareTo(right) < 0;
			}
			// With a null left side, null < key is true and null < null is false.
			return right != null;
		}

		public static bool operator <=(CalculationSettingKey left, CalculationSettingKey right)
		{
			if (left != null)
			{
				return left.CompareTo(right) <= 0;
			}
			// A null left side is <= anything, including null.
			return true;
		}

		public static bool operator >(CalculationSettingKey left, CalculationSettingKey right)
		{
			if (left != null)
			{
				return left.CompareTo(right) > 0;
			}
			// A null left side is never greater.
			return false;
		}

		public static bool operator >=(CalculationSettingKey left, CalculationSettingKey right)
		{
			if (left != null)
			{
				return left.CompareTo(right) >= 0;
			}
			// With a null left side, null >= null is true and null >= key is false.
			return right == null;
		}
	}
}
