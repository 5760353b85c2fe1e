/*
 * Converts a PersistentStateDictionary to and from MessagePack as a map from string keys to either
 * nil or a two-element array of a type code followed by the value. Nested dictionaries recurse
 * through the resolver's IPersistentStateDictionary formatter. All other values go through
 * MessagePack's Typeless serializer, which records the runtime type with the value. A null or
 * empty dictionary is written as nil and read back as a new empty dictionary, so the two cannot be
 * told apart after a round trip. The explicitly implemented interface members forward between the
 * interface and the concrete dictionary type.
 */
using MessagePack;
using MessagePack.Formatters;

namespace EvsaLix.Configuration {
    /// <summary>
    ///     This <see cref="IMessagePackFormatter{T}" /> allows consumers to serialize/deserialize a
    ///     <see cref="IPersistentStateDictionary" /> to/from a MessagePack byte array.
    /// </summary>
    /// <seealso cref="IMessagePackFormatter{T}" />
    public sealed class PersistentStateDictionaryMessagePackFormatter
        : IMessagePackFormatter<PersistentStateDictionary>, IMessagePackFormatter<IPersistentStateDictionary> {
        /// <summary>
        ///     Serializes a <see cref="PersistentStateDictionary" /> to a MessagePack byte array.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="persistentState">The persistent state.</param>
        /// <param name="options">The options.</param>
        public void Serialize(
            ref MessagePackWriter writer,
            IPersistentStateDictionary persistentState,
            MessagePackSerializerOptions options)
        {
            // Null and empty dictionaries both collapse to nil, which Deserialize turns into an
            // empty dictionary.
            if (persistentState == null || persistentState.Keys.Count == 0)
            {
                writer.WriteNil();
                return;
            }

            // The header count must equal the number of pairs that follow; the loop writes exactly
            // one value per key.
            writer.WriteMapHeader(persistentState.Keys.Count);

            foreach (var key in persistentState.Keys)
            {
                writer.Write(key);
                var item = persistentState[key];

                // A null item is written as a bare nil rather than as an array, and Deserialize
                // checks for nil before reading an array header.
                if (item == null)
                {
                    writer.WriteNil();
                }
                else if (item is IPersistentStateDictionary nestedState)
                {
                    // The type code comes first so the reader knows how to read the value that
                    // follows. The resolver must map IPersistentStateDictionary back to a
                    // formatter with this same layout for the recursion to work.
                    writer.WriteArrayHeader(2);

                    // Write the type code.
                    options.Resolver.GetFormatter<
                            PersistentStateDictionaryTypeCode>()
                        .Serialize(
                            ref writer,
                            PersistentStateDictionaryTypeCode.NestedState,
                            options);

                    // Write the value.
                    options.Resolver.GetFormatter<IPersistentStateDictionary>().Serialize(ref writer, nestedState, options);
                    continue;
                }
                else
                {
                    // The Typeless path records the value's type so that deserialization can
                    // restore the original CLR type.
                    writer.WriteArrayHeader(2);

                    // Write the type code.
                    options.Resolver.GetFormatter<PersistentStateDictionaryTypeCode>()
                        .Serialize(ref writer, PersistentStateDictionaryTypeCode.Typeless, options);

                    // Write the value.
                    MessagePackSerializer.Typeless.Serialize(ref writer, item, options);
                }
            }
        }

        IPersistentStateDictionary IMessagePackFormatter<IPersistentStateDictionary>.Deserialize(
            ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return this.Deserialize(ref reader, options);
        }

        void IMessagePackFormatter<PersistentStateDictionary>.Serialize(
            ref MessagePackWriter writer,
            PersistentStateDictionary value,
            MessagePackSerializerOptions options)
        {
            this.Serialize(ref writer, value, options);
        }

        /// <summary>
        ///     Deserializes MessagePack byte array to a <see cref="PersistentStateDictionary" />.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="options">The options.</param>
        /// <returns>The deserialized <see cref="PersistentStateDictionary" />.</returns>
        public PersistentStateDictionary Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            var state = new PersistentStateDictionary();
            if (reader.TryReadNil())
            {
                return state;
            }

            // DepthStep increments reader.Depth and throws once the configured maximum depth is
            // exceeded, which bounds the recursion through nested states. It is balanced by the
            // decrement after the loop.
            options.Security.DepthStep(ref reader);

            var nestedStateSerializer = options.Resolver.GetFormatter<IPersistentStateDictionary>();
            var typeCodeSerializer =
                options.Resolver.GetFormatter<PersistentStateDictionaryTypeCode>();

            var pairs = reader.ReadMapHeader();
            // typeCode and value are declared outside the loop and keep their last contents
            // between pairs; each two-element array overwrites both before the pair is added.
            object value = null;
            var typeCode = PersistentStateDictionaryTypeCode.Typeless;

            for (var i = 0; i < pairs; i++)
            {
                var key = reader.ReadString();

                // A bare nil matches the way Serialize writes a null item.
                if (reader.TryReadNil())
                {
                    state.Add(key, null);
                    continue;
                }

                var itemCount = reader.ReadArrayHeader();

                for (var j = 0; j < itemCount; j++)
                {
                    // Array elements are read by position: element 0 is the type code and element
                    // 1 is the value it describes.
                    switch (j)
                    {
                        case 0:
                            typeCode = typeCodeSerializer.Deserialize(ref reader, options);
                            break;
                        case 1:
                            switch (typeCode)
                            {
                                case PersistentStateDictionaryTypeCode.Typeless:
                                    value = MessagePackSerializer.Typeless.Deserialize(ref reader, options);
                                    break;
                                case PersistentStateDictionaryTypeCode.NestedState:
                                    value = nestedStateSerializer.Deserialize(ref reader, options);
                                    break;
                                default:
                                    value = null;
                                    break;
                            }

                            break;
                    }
                }

                state.Add(key, value);
            }

            // Restores the depth raised by DepthStep so that sibling and parent reads are measured
            // correctly.
            reader.Depth--;

            return state;
        }

        /// <summary>
        /// These numbers are written into the serialized data, so changing them breaks reading
        /// existing data.
        /// </summary>
        public enum PersistentStateDictionaryTypeCode {
            Typeless = 0,
            NestedState = 1
        }
    }
}
