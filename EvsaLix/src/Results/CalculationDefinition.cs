/*
 * Describes a calculation by identifier, mode and result library, with value equality over all
 * three. Equals and GetHashCode use the same three fields. Identifier comparison goes through
 * CalculationIdentifier's == operator and is therefore case-insensitive.
 */
using System;
using JetBrains.Annotations;

namespace EvsaLix.Results
{
	[PublicAPI]
	public sealed class CalculationDefinition : IEquatable<CalculationDefinition>
	{
		public CalculationIdentifier Identifier { get; }

		public CalculationMode CalculationMode { get; }

		public ResultLibrary ResultLibrary { get; }

		public CalculationDefinition(CalculationIdentifier identifier, CalculationMode calculationMode, ResultLibrary resultLibrary)
		{
			Identifier = identifier;
			CalculationMode = calculationMode;
			ResultLibrary = resultLibrary;
		}

		public bool Equals(CalculationDefinition other)
		{
			// When other is null, the mode is compared against a null, which is false, so null
			// never counts as equal.
			if (Identifier == other?.Identifier && CalculationMode == other?.CalculationMode)
			{
				return object.Equals(ResultLibrary, other.ResultLibrary);
			}
			return false;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			return obj is CalculationDefinition other && Equals(other);
		}

		public override int GetHashCode()
		{
			// The mode is cast to int before hashing; the fields match the ones Equals compares.
			return HashCode.Combine(Identifier, (int)CalculationMode, ResultLibrary);
		}
	}
}
