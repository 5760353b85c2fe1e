/*
 * Round-trips a NumericResultValue's optional number through MessagePack, writing nil for a
 * missing value and reading nil back as null; the caller passes the identifier, ISO reference and
 * ISO flag into DeserializeValue.
 */
using MessagePack;

namespace EvsaLix.Results
{
    /// <summary>
    /// Serializes <see cref="NumericResultValue"/> objects.
    /// </summary>
    public sealed class NumericResultValueMessagePackFormatter : ResultValueMessagePackFormatterBase<NumericResultValue>
    {
        /// <inheritdoc />
        protected override void SerializeValue(ref MessagePackWriter writer, NumericResultValue resultValue, MessagePackSerializerOptions options)
        {
            // Nil keeps a missing value distinct from any number, including zero.
            if (!resultValue.Value.HasValue)
            {
                writer.WriteNil();
                return;
            }

            writer.Write(resultValue.Value.Value);
        }

        /// <inheritdoc />
        protected override NumericResultValue DeserializeValue(ref MessagePackReader reader, MessagePackSerializerOptions options, ResultValueIdentifier valueIdentifier, IsoReference isoReference, bool? isIso)
        {
            // TryReadNil consumes the token only when it is nil, so otherwise ReadDouble still
            // sees the number.
            if (reader.TryReadNil())
            {
                return new NumericResultValue(valueIdentifier, null, isIso, isoReference);
            }

            return new NumericResultValue(valueIdentifier, reader.ReadDouble(), isIso, isoReference);
        }
    }
}
