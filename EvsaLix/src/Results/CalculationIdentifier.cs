/*
 * Identifies a calculation by a name that compares without regard to case. Instances come from the
 * validating constructor, the implicit conversion from string or FromString, all of which reject
 * blank names. ISerializable support writes a single "Name" entry and reads it back through the
 * private constructor.
 */
using System;
using System.Runtime.Serialization;
using JetBrains.Annotations;

namespace EvsaLix.Results
{
	[PublicAPI]
	[Serializable]
	public sealed class CalculationIdentifier : IEquatable<CalculationIdentifier>, ISerializable
	{
		public string Name { get; }

		public CalculationIdentifier(string name)
		{
			// Null, empty and whitespace-only names throw, and so does the implicit string
			// conversion that routes here.
			if (string.IsNullOrWhiteSpace(name))
			{
				throw new ArgumentException("Value cannot be null or whitespace.", "name");
			}
			Name = name;
		}

		/// <summary>
		/// Deserialization skips the blank-name check; if no string "Name" entry exists, Name stays
		/// null, and GetHashCode returns 0 for it.
		/// </summary>
		private CalculationIdentifier(SerializationInfo serializationInfo, StreamingContext streamingContext)
		{
			SerializationInfoEnumerator enumerator = serializationInfo.GetEnumerator();
			while (enumerator.MoveNext())
			{
				SerializationEntry current = enumerator.Current;
				string name = current.Name;
				// Entries with other names are ignored.
				if (name == "Name")
				{
					Name = current.Value as string;
				}
			}
		}

		public bool Equals(CalculationIdentifier other)
		{
			if ((object)other == null)
			{
				return false;
			}
			if ((object)this == other)
			{
				return true;
			}
			// "Mean" and "MEAN" are equal here.
			return string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Name", Name);
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			return obj is CalculationIdentifier other && Equals(other);
		}

		public override int GetHashCode()
		{
			// The case-insensitive hash keeps names that differ only in case in the same hash
			// bucket, as Equals requires.
			return Name?.GetCaseInsensitiveHashCode() ?? 0;
		}

		public static bool operator ==(CalculationIdentifier left, CalculationIdentifier right)
		{
			return object.Equals(left, right);
		}

		public static bool operator !=(CalculationIdentifier left, CalculationIdentifier right)
		{
			return !object.Equals(left, right);
		}

		public static implicit operator CalculationIdentifier(string name)
		{
			return FromString(name);
		}

		public static CalculationIdentifier FromString(string name)
		{
			return new CalculationIdentifier(name);
		}

		public override string ToString()
		{
			// For example, the name Mean prints as "Name=Mean".
			return FormattableString.Invariant($"Name={Name}");
		}
	}
}
