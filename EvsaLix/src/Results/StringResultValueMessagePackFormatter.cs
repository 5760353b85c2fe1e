/*
 * Fills in the value element of the base formatter's array for string result values. The string is
 * written directly, so a null Value is written as nil.
 */
using MessagePack;

namespace EvsaLix.Results
{
    /// <summary>
    /// Serializes <see cref="StringResultValue"/> objects; a missing value is written as nil.
    /// </summary>
    public sealed class StringResultValueMessagePackFormatter : ResultValueMessagePackFormatterBase<StringResultValue>
    {
        protected override void SerializeValue(ref MessagePackWriter writer, StringResultValue resultValue, MessagePackSerializerOptions options)
        {
            writer.Write(resultValue.Value);
        }

        protected override StringResultValue DeserializeValue(ref MessagePackReader reader, MessagePackSerializerOptions options, ResultValueIdentifier valueIdentifier, IsoReference isoReference, bool? isIso)
        {
            // ReadString returns null for nil, so a null string round-trips unchanged.
            return new StringResultValue(valueIdentifier, reader.ReadString(), isIso, isoReference);
        }
    }
}
