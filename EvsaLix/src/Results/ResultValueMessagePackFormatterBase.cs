/*
 * Result values are written to MessagePack as a four-element array and read back, with the value
 * element left to a derived formatter. Serialize writes the identifier, the isIso flag, the ISO
 * reference and then calls SerializeValue. Deserialize reads the elements by position and passes
 * the fields it has already read to DeserializeValue, which builds the object. A null result value
 * round-trips as nil.
 */
using MessagePack;
using MessagePack.Formatters;

namespace EvsaLix.Results
{
    /// <summary>
    /// Writes a result value as the array [identifier, isIso, ISO reference, value]; the derived
    /// formatter writes and reads the value element.
    /// </summary>
    public abstract class ResultValueMessagePackFormatterBase<T> : IMessagePackFormatter<T> where T : class, IResultValue
    {
        public void Serialize(ref MessagePackWriter writer, T value, MessagePackSerializerOptions options)
        {
            // A null result value is written as a single nil, which Deserialize turns back into
            // null.
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            // The count must match the four elements written below, because the reader tells the
            // elements apart only by their position.
            writer.WriteArrayHeader(4);
            options.Resolver.GetFormatterWithVerify<ResultValueIdentifier>().Serialize(ref writer, value.ResultValueIdentifier, options);
            // An unset nullable flag becomes nil, and the reader's second element turns nil back
            // into null.
            if (value.IsIso.HasValue)
            {
                writer.Write(value.IsIso.Value);
            }
            else
            {
                writer.WriteNil();
            }
            options.Resolver.GetFormatterWithVerify<IsoReference>().Serialize(ref writer, value.IsoReference, options);
            SerializeValue(ref writer, value, options);
        }

        public T Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            // DepthStep raises reader.Depth and checks it against the options' maximum depth. The
            // decrement before the return restores it.
            options.Security.DepthStep(ref reader);
            ResultValueIdentifier valueIdentifier = null;
            bool? isIso = null;
            IsoReference isoReference = null;
            // If the array has fewer than four elements, DeserializeValue is never called and null
            // is returned.
            T result = null;
            // The value is read last, so the fields before it are known when it is built. Extra
            // elements are skipped.
            int num = reader.ReadArrayHeader();
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
                case 0:
                    valueIdentifier = options.Resolver.GetFormatterWithVerify<ResultValueIdentifier>().Deserialize(ref reader, options);
                    break;
                case 1:
                    isIso = reader.TryReadNil() ? null : reader.ReadBoolean();
                    break;
                case 2:
                    isoReference = options.Resolver.GetFormatterWithVerify<IsoReference>().Deserialize(ref reader, options);
                    break;
                case 3:
                    // The earlier elements come first in the array, so the identifier, ISO
                    // reference and flag are already set when they are passed in here.
                    result = DeserializeValue(ref reader, options, valueIdentifier, isoReference, isIso);
                    break;
                default:
                    reader.Skip();
                    break;
                }
            }
            reader.Depth--;
            return result;
        }

        protected abstract void SerializeValue(ref MessagePackWriter writer, T resultValue, MessagePackSerializerOptions options);

        protected abstract T DeserializeValue(ref MessagePackReader reader, MessagePackSerializerOptions options, ResultValueIdentifier valueIdentifier, IsoReference isoReference, bool? isIso);
    }
}
