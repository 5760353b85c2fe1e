/*
 * Result value whose payload is a nullable boolean plus optional ISO data; MessagePack encodes it
 * with BooleanResultValueMessagePackFormatter.
 */
using JetBrains.Annotations;
using MessagePack;
using MessagePack.Formatters;

namespace EvsaLix.Results
{
	[MessagePackFormatter(typeof(BooleanResultValueMessagePackFormatter))]
	public sealed class BooleanResultValue : ResultValue<bool?>
	{
		internal BooleanResultValue(ResultValueIdentifier resultValueIdentifier, bool? value, bool? isIso = null, [CanBeNull] IsoReference isoReference = null)
			: base(resultValueIdentifier, value, isIso, isoReference)
		{
		}
	}
}
