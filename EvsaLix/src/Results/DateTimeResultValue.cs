/*
 * Result value whose payload is a nullable DateTime plus optional ISO data, encoded by
 * DateTimeResultValueMessagePackFormatter.
 */
using System;
using JetBrains.Annotations;
using MessagePack;
using MessagePack.Formatters;

namespace EvsaLix.Results
{
	[MessagePackFormatter(typeof(DateTimeResultValueMessagePackFormatter))]
	public sealed class DateTimeResultValue : ResultValue<DateTime?>
	{
		internal DateTimeResultValue(ResultValueIdentifier resultValueIdentifier, DateTime? value, bool? isIso = null, [CanBeNull] IsoReference isoReference = null)
			: base(resultValueIdentifier, value, isIso, isoReference)
		{
		}
	}
}
