/*
 * Encodes an ErrorResultValue as a two-element array of message and stack trace. Reading accepts
 * nil or arrays of any length. Missing elements stay null, and the ErrorResultValue constructor
 * replaces a null message with its default text.
 */
using MessagePack;
using MessagePack.Formatters;

namespace EvsaLix.Results
{
	public sealed class ErrorResultValueMessagePackFormatter : ResultValueMessagePackFormatterBase<ErrorResultValue>, IMessagePackFormatter<ErrorResultValue>, IMessagePackFormatter
	{
		protected override ErrorResultValue DeserializeValue(ref MessagePackReader reader, MessagePackSerializerOptions options, ResultValueIdentifier valueIdentifier, IsoReference isoReference, bool? isIso)
		{
			if (reader.TryReadNil())
			{
				// A nil payload gives an error value carrying only the default message.
				return new ErrorResultValue(valueIdentifier);
			}
			string errorMessage = null;
			string errorStackTrace = null;
			// Reading by index tolerates short and long arrays. For example, a one-element array
			// yields a message with a null stack trace.
			int num = reader.ReadArrayHeader();
			for (int i = 0; i < num; i++)
			{
				switch (i)
				{
				case 0:
					errorMessage = reader.ReadString();
					break;
				case 1:
					errorStackTrace = reader.ReadString();
					break;
				default:
					// Elements after the second are read past without being used.
					reader.Skip();
					break;
				}
			}
			return new ErrorResultValue(valueIdentifier, errorMessage, errorStackTrace);
		}

		protected override void SerializeValue(ref MessagePackWriter writer, ErrorResultValue resultValue, MessagePackSerializerOptions options)
		{
			// The header always says 2; null strings are written as nil.
			writer.WriteArrayHeader(2);
			writer.Write(resultValue.Value.message);
			writer.Write(resultValue.Value.stackTrace);
		}
	}
}
