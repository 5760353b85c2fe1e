/*
 * Result value holding an enum member, encoded by the generic EnumResultValueMessagePackFormatter.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;
using MessagePack;
using MessagePack.Formatters;

namespace EvsaLix.Results
{
	[MessagePackFormatter(typeof(EnumResultValueMessagePackFormatter<>))]
	public sealed class EnumResultValue<T> : ResultValue<T> where T : Enum
	{
		public int EnumValue { get; }

		public string EnumString => base.Value.ToString();

		internal EnumResultValue(ResultValueIdentifier resultValueIdentifier, T value, bool? isIso = null, [CanBeNull] IsoReference isoReference = null)
			: base(resultValueIdentifier, value, isIso, isoReference)
		{
			// The integer is computed once here with Convert.ToInt32, and the formatter writes it.
			// EnumString gives the member's name, such as "Red".
			EnumValue = Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}
	}
}
