/*
 * Describes a calculation setting: its key, value definition and accessibility. The generic
 * subclass hides Key and ValueDefinition with typed versions that hold the same objects the base
 * stores untyped. The base constructor is internal, so outside code creates settings through the
 * generic constructor or Create<T>. Equality and hashing use only the key.
 */
using System;
using EvsaLix.Configuration;

namespace EvsaLix.Results
{
	public sealed class CalculationSetting<T> : CalculationSetting
	{
		/// <summary>
		/// Reading Key through a CalculationSetting reference gives the untyped base property; it
		/// holds the same instance.
		/// </summary>
		public new CalculationSettingKey<T> Key { get; }

		public new ISettingValueDefinition<T> ValueDefinition { get; }

		public CalculationSetting(CalculationSettingKey<T> key, ISettingValueDefinition<T> valueDefinition, SettingAccessibility accessibility = SettingAccessibility.Normal)
			: base(key, valueDefinition, accessibility)
		{
			// The base constructor has already rejected null, so the typed properties are never
			// null.
			Key = key;
			ValueDefinition = valueDefinition;
		}
	}
	public class CalculationSetting : IEquatable<CalculationSetting>
	{
		public CalculationSettingKey Key { get; }

		public SettingAccessibility Accessibility { get; }

		public ISettingValueDefinition ValueDefinition { get; }

		internal CalculationSetting(CalculationSettingKey key, ISettingValueDefinition valueDefinition, SettingAccessibility accessibility = SettingAccessibility.Normal)
		{
			Key = key ?? throw new ArgumentNullException("key");
			ValueDefinition = valueDefinition ?? throw new ArgumentNullException("valueDefinition");
			Accessibility = accessibility;
		}

		public bool Equals(CalculationSetting other)
		{
			if ((object)other == null)
			{
				return false;
			}
			if ((object)this == other)
			{
				return true;
			}
			// Only the key counts; two settings that differ in accessibility or value definition
			// are equal. Keys of different runtime type are unequal even when their strings match.
			return object.Equals(Key, other.Key);
		}

		public static CalculationSetting<T> Create<T>(CalculationSettingKey<T> key, ISettingValueDefinition<T> valueDefinition, SettingAccessibility accessibility = SettingAccessibility.Normal)
		{
			return new CalculationSetting<T>(key, valueDefinition, accessibility);
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			return obj is CalculationSetting other && Equals(other);
		}

		public override int GetHashCode()
		{
			// Hashes the key alone, matching Equals.
			return Key?.GetHashCode() ?? 0;
		}

		public static bool operator ==(CalculationSetting left, CalculationSetting right)
		{
			return object.Equals(left, right);
		}

		public static bool operator !=(CalculationSetting left, CalculationSetting right)
		{
			return !object.Equals(left, right);
		}
	}
}
