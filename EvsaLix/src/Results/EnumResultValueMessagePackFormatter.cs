/*
 * Encodes an EnumResultValue as its integer value. On reading, the integer is converted back to T.
 * A nil payload yields a null result object rather than a value with an empty payload.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace EvsaLix.Results
{
	public sealed class EnumResultValueMessagePackFormatter<T> : ResultValueMessagePackFormatterBase<EnumResultValue<T>>, IMessagePackFormatter<EnumResultValue<T>>, IMessagePackFormatter where T : Enum
	{
		protected override void SerializeValue(ref MessagePackWriter writer, EnumResultValue<T> resultValue, MessagePackSerializerOptions options)
		{
			writer.WriteInt32(resultValue.EnumValue);
		}

		protected override EnumResultValue<T> DeserializeValue(ref MessagePackReader reader, MessagePackSerializerOptions options, ResultValueIdentifier valueIdentifier, IsoReference isoReference, bool? isIso)
		{
			if (reader.TryReadNil())
			{
				return null;
			}
			// DepthStep raises the reader's depth and throws past the options' maximum; the
			// Depth-- below restores it.
			options.Security.DepthStep(ref reader);
			// Enum.ToObject does not check definitions, so an integer with no named member still
			// becomes a T value.
			T val = (T)Enum.ToObject(typeof(T), reader.ReadInt32());
			EnumResultValue<T> result = new EnumResultValue<T>(valueIdentifier, val, isIso, isoReference);
			reader.Depth--;
			return result;
		}
	}
}
