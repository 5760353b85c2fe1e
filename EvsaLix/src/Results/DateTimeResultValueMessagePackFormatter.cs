/*
 * Writes and reads the nullable DateTime held by a DateTimeResultValue in MessagePack, using nil
 * for a missing value. On reading, the identifier, ISO flag and ISO reference come in as
 * parameters, so these methods handle only the value itself.
 */
using MessagePack;
using MessagePack.Formatters;

namespace EvsaLix.Results
{
	public sealed class DateTimeResultValueMessagePackFormatter : ResultValueMessagePackFormatterBase<DateTimeResultValue>, IMessagePackFormatter<DateTimeResultValue>, IMessagePackFormatter
	{
		protected override void SerializeValue(ref MessagePackWriter writer, DateTimeResultValue resultValue, MessagePackSerializerOptions options)
		{
			// The DateTime wire format comes from the configured resolver, not a fixed encoding.
			IMessagePackFormatter<System.DateTime> messagePackFormatter = options.Resolver.GetFormatter<System.DateTime>();
			if (!resultValue.Value.HasValue)
			{
				// An empty value becomes a MessagePack nil, which deserialization turns back into
				// null.
				writer.WriteNil();
			}
			else
			{
				messagePackFormatter.Serialize(ref writer, resultValue.Value.Value, options);
			}
		}

		protected override DateTimeResultValue DeserializeValue(ref MessagePackReader reader, MessagePackSerializerOptions options, ResultValueIdentifier valueIdentifier, IsoReference isoReference, bool? isIso)
		{
			IMessagePackFormatter<System.DateTime> messagePackFormatter = options.Resolver.GetFormatter<System.DateTime>();
			// TryReadNil consumes the token only when it is nil; otherwise the reader stays on the
			// DateTime for the formatter below.
			if (reader.TryReadNil())
			{
				return new DateTimeResultValue(valueIdentifier, null, isIso, isoReference);
			}
			// Decoding uses the same resolver formatter as writing, so both sides agree.
			return new DateTimeResultValue(valueIdentifier, messagePackFormatter.Deserialize(ref reader, options), isIso, isoReference);
		}
	}
}
