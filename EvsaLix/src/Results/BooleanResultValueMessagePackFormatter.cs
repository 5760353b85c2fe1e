/*
 * Encodes only the boolean payload of a BooleanResultValue. The identifier and ISO fields arrive
 * as parameters from the base formatter, so this class reads and writes only the value itself.
 */
using MessagePack;
using MessagePack.Formatters;

namespace EvsaLix.Results
{
	public sealed class BooleanResultValueMessagePackFormatter : ResultValueMessagePackFormatterBase<BooleanResultValue>, IMessagePackFormatter<BooleanResultValue>, IMessagePackFormatter
	{
		protected override void SerializeValue(ref MessagePackWriter writer, BooleanResultValue resultValue, MessagePackSerializerOptions options)
		{
			// A missing value is written as nil, not false, so it reads back as null.
			if (!resultValue.Value.HasValue)
			{
				writer.WriteNil();
			}
			else
			{
				writer.Write(resultValue.Value.Value);
			}
		}

		protected override BooleanResultValue DeserializeValue(ref MessagePackReader reader, MessagePackSerializerOptions options, ResultValueIdentifier valueIdentifier, IsoReference isoReference, bool? isIso)
		{
			// A nil here matches the missing-value case written above and rebuilds a value with a
			// null payload.
			if (reader.TryReadNil())
			{
				return new BooleanResultValue(valueIdentifier, null, isIso, isoReference);
			}
			return new BooleanResultValue(valueIdentifier, reader.ReadBoolean(), isIso, isoReference);
		}
	}
}
