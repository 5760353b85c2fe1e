/*
 * Assembly-level attribute, usable several times, pairing a calculation type with its mode;
 * MeansImplicitUse tells JetBrains analysis that these types get instantiated.
 */
using System;
using JetBrains.Annotations;

namespace EvsaLix.Results
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	[MeansImplicitUse(ImplicitUseKindFlags.InstantiatedNoFixedConstructorSignature)]
	public sealed class CalculationDefinitionAttribute : Attribute
	{
		public Type CalculationType { get; }

		public CalculationMode Mode { get; }

		public CalculationDefinitionAttribute(Type calculationType, CalculationMode mode)
		{
			CalculationType = calculationType;
			Mode = mode;
		}
	}
}
