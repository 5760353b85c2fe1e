/*
 * Names a dependency on a calculation type, optionally narrowed to one partition given by aperture
 * name. Equality compares the type's full name and the partition name.
 */
using System;
using EvsaLix.Results.Apertures;

namespace EvsaLix.Results
{
	public sealed class CalculationDependencyRelationship : IEquatable<CalculationDependencyRelationship>
	{
		public Type Calculation { get; }

		public ApertureName PartitionName { get; }

		public CalculationDependencyRelationship(Type calculation, ApertureName partitionName = null)
		{
			Calculation = calculation;
			// A missing partition is stored as ApertureName.Empty, so new(typeof(X)) and
			// new(typeof(X), null) are equal.
			PartitionName = partitionName ?? ApertureName.Empty;
		}

		public bool Equals(CalculationDependencyRelationship other)
		{
			if ((object)other == null)
			{
				return false;
			}
			if ((object)this == other)
			{
				return true;
			}
			// Types compare by FullName with ordinal string equality, so two Type objects with the
			// same full name count as the same dependency.
			if (object.Equals(Calculation.FullName, other.Calculation.FullName))
			{
				return object.Equals(PartitionName, other.PartitionName);
			}
			return false;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			return obj is CalculationDependencyRelationship other && Equals(other);
		}

		public override int GetHashCode()
		{
			bool flag = Calculation != null;
			// The hash is case-insensitive while equality is exact; names that are equal still
			// hash alike. The result is multiplied by 397 and XORed with the partition hash.
			int num = ((!flag) ? 0 : (Calculation.FullName.GetCaseInsensitiveHashCode() * 397));
			ApertureName partitionName = PartitionName;
			return num ^ ((partitionName != null) ? partitionName.GetHashCode() : 0);
		}

		public static bool operator ==(CalculationDependencyRelationship left, CalculationDependencyRelationship right)
		{
			return object.Equals(left, right);
		}

		public static bool operator !=(CalculationDependencyRelationship left, CalculationDependencyRelationship right)
		{
			return !object.Equals(left, right);
		}
	}
}
