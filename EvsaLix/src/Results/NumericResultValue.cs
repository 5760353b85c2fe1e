/*
 * Result value whose payload is a nullable double plus optional ISO data, encoded by
 * NumericResultValueMessagePackFormatter.
 */
using JetBrains.Annotations;
using MessagePack;
using MessagePack.Formatters;

namespace EvsaLix.Results
{
	[MessagePackFormatter(typeof(NumericResultValueMessagePackFormatter))]
	public sealed class NumericResultValue : ResultValue<double?>
	{
		internal NumericResultValue(ResultValueIdentifier resultValueIdentifier, double? value, bool? isIso = null, [CanBeNull] IsoReference isoReference = null)
			: base(resultValueIdentifier, value, isIso, isoReference)
		{
		}
	}
}
