/*
 * Converts a MetadataContainer to and from MessagePack through a custom resolver and formatter.
 * Every public entry point uses the same options, so any MetadataContainer met during
 * (de)serialization is routed to the hand-written formatter, and every other type goes to
 * MessagePack's standard resolver. The formatter writes the container as a fixed seven-slot array,
 * one slot per typed dictionary, and reads it back by slot position. The slot order is therefore
 * the wire contract: the Serialize and Deserialize methods of the formatter must list the
 * dictionaries in the same order.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Threading;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;

namespace EvsaLix.Buffers
{
    public static class MetadataContainerSerializer
    {
        /// <summary>
        /// Built once per process. Routing through MetadataContainerResolver is what makes
        /// MessagePackSerializer pick the custom formatter rather than looking for attributes on
        /// MetadataContainer.
        /// </summary>
        private static readonly MessagePackSerializerOptions SerializerOptions = MessagePackSerializerOptions.Standard.WithResolver(MetadataContainerResolver.Instance);

        /// <summary>
        /// Writes the whole container to the stream in one call. The layout is that of
        /// MetadataContainerMessagePackFormatter.Serialize, so any of the Deserialize overloads can
        /// read the bytes back.
        /// </summary>
        public static void Serialize(this MetadataContainer metadataContainer, Stream stream)
        {
            MessagePackSerializer.Serialize(stream, metadataContainer, SerializerOptions, CancellationToken.None);
        }

        public static MetadataContainer Deserialize(Stream stream)
        {
            return MessagePackSerializer.Deserialize<MetadataContainer>(stream, SerializerOptions, CancellationToken.None);
        }
        
        public static MetadataContainer Deserialize(ReadOnlyMemory<byte> bytes)
        {
            return MessagePackSerializer.Deserialize<MetadataContainer>(bytes, SerializerOptions, CancellationToken.None);
        }


        /// <summary>
        /// Wraps the array in a single-segment ReadOnlySequence so the ref-sequence overload can
        /// read it without copying the bytes.
        /// </summary>
        public static MetadataContainer Deserialize(byte[] bytes)
        {
            var sequence = new ReadOnlySequence<byte>(bytes);
            return MessagePackSerializer.Deserialize<MetadataContainer>(ref sequence, SerializerOptions, CancellationToken.None);
        }

        /// <inheritdoc />
        private class MetadataContainerMessagePackFormatter : IMessagePackFormatter<MetadataContainer>
        {
            /// <inheritdoc />
            public void Serialize(ref MessagePackWriter writer, MetadataContainer value, MessagePackSerializerOptions options)
            {
                // A null container becomes a single nil. The reader turns that nil into an empty
                // container, not null, so null does not survive a round trip.
                if ((object) value == null)
                {
                    writer.WriteNil();
                    return;
                }
                else
                {
                    // Seven slots, in this order: integers, unsigned integers, doubles, booleans,
                    // date-times, strings, enums. Deserialize switches on the slot index, so
                    // adding or reordering a dictionary means changing both methods together.
                    const int length = 7;
                    writer.WriteArrayHeader(length);

                    #region Integers

                    // An empty dictionary is written as nil rather than as an empty map. For
                    // example, a container holding only the integer "a" = 5 is written as
                    // [{"a":5}, nil, nil, nil, nil, nil, nil].
                    if (value._integers.Count == 0)
                        writer.WriteNil();
                    else
                    {
                        writer.WriteMapHeader(count: value._integers.Count);
                        foreach (KeyValuePair<string, int> pair in value._integers)
                        {
                            writer.Write(pair.Key);
                            writer.Write(pair.Value);
                        }
                    }

                    #endregion

                    #region UnsignedIntegers

                    if (value._unsignedIntegers.Count == 0)
                        writer.WriteNil();
                    else
                    {
                        writer.WriteMapHeader(count: value._unsignedIntegers.Count);
                        foreach (KeyValuePair<string, uint> pair in value._unsignedIntegers)
                        {
                            writer.Write(pair.Key);
                            writer.Write(pair.Value);
                        }
                    }

                    #endregion

                    #region Doubles

                    if (value._doubles.Count == 0)
                        writer.WriteNil();
                    else
                    {
                        writer.WriteMapHeader(count: value._doubles.Count);
                        foreach (KeyValuePair<string, double> pair in value._doubles)
                        {
                            writer.Write(pair.Key);
                            writer.Write(pair.Value);
                        }
                    }

                    #endregion

                    #region Booleans

                    if (value._booleans.Count == 0)
                        writer.WriteNil();
                    else
                    {
                        writer.WriteMapHeader(count: value._booleans.Count);
                        foreach (KeyValuePair<string, bool> pair in value._booleans)
                        {
                            writer.Write(pair.Key);
                            writer.Write(pair.Value);
                        }
                    }

                    #endregion

                    #region DateTimes

                    // Date-times go through MessagePack's native DateTime formatter, which stores
                    // the binary Int64 form instead of the timestamp extension, so DateTime.Kind
                    // is kept. The reader at slot 4 must use the same formatter to decode it.
                    if (value._dateTimes.Count == 0)
                        writer.WriteNil();
                    else
                    {
                        IMessagePackFormatter<DateTime> dateTimeFormatter = NativeDateTimeResolver.Instance.GetFormatter<DateTime>();
                        writer.WriteMapHeader(count: value._dateTimes.Count);
                        foreach (KeyValuePair<string, DateTime> pair in value._dateTimes)
                        {
                            writer.Write(pair.Key);
                            dateTimeFormatter.Serialize(ref writer, pair.Value, options);
                        }
                    }

                    #endregion

                    #region Strings

                    if (value._strings.Count == 0)
                        writer.WriteNil();
                    else
                    {
                        writer.WriteMapHeader(count: value._strings.Count);
                        foreach (KeyValuePair<string, string> pair in value._strings)
                        {
                            writer.Write(pair.Key);
                            writer.Write(pair.Value);
                        }
                    }

                    #endregion

                    #region Enums

                    // Enums are the last slot, so returning right after the nil has nothing left
                    // to write. Values are stored as their int form.
                    if (value._enums.Count == 0)
                    {
                        writer.WriteNil();
                        return;
                    }

                    writer.WriteMapHeader(count: value._enums.Count);
                    foreach (KeyValuePair<string, int> pair in value._enums)
                    {
                        writer.Write(pair.Key);
                        writer.Write(pair.Value);
                    }

                    #endregion
                }
            }

            /// <inheritdoc />
            public MetadataContainer Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
            {
                // A nil input and slots that are nil both leave the container's dictionaries as a
                // fresh MetadataContainer sets them up.
                var outMetadataContainer = new MetadataContainer();
                var metadataContainer = outMetadataContainer;
                if (reader.TryReadNil())
                    return metadataContainer;
                
                // DepthStep raises the reader depth and throws once MessagePack's security limit
                // is passed. The finally block undoes it, so nested containers are counted
                // correctly even when reading fails.
                options.Security.DepthStep(ref reader);
                try
                {
                    // The slot count comes from the data rather than being assumed to be seven. A
                    // shorter array leaves the missing trailing dictionaries at their defaults.
                    int length = reader.ReadArrayHeader();
                    for (int index = 0; index < length; index++)
                    {
                        // The index selects which dictionary the next value fills. The cases must
                        // follow the order written by Serialize.
                        switch (index)
                        {
                            #region Integers

                            case 0:
                            {
                                // A nil slot means the dictionary was empty when written. The
                                // continue moves to the next array slot, leaving this dictionary
                                // as it was.
                                if (reader.TryReadNil())
                                    continue;
                                // The dictionary is collected in a builder and frozen once all
                                // entries are read, so the container only gets a complete
                                // immutable dictionary.
                                ImmutableDictionary<string, int>.Builder builder = ImmutableDictionary.CreateBuilder<string, int>();
                                int dictCount = reader.ReadMapHeader();

                                for (int nIndex = 0; nIndex < dictCount; ++nIndex)
                                {
                                    string key = reader.ReadString();
                                    int value = reader.ReadInt32();
                                    // Builder.Add throws on a duplicate key, so a map that repeats
                                    // a key makes the whole read fail rather than keeping one of
                                    // the values.
                                    builder.Add(key, value);
                                }

                                metadataContainer._integers = builder.ToImmutable();
                                break;
                            }

                            #endregion

                            #region UnsignedIntegers

                            case 1:
                            {
                                if (reader.TryReadNil())
                                    continue;
                                ImmutableDictionary<string, uint>.Builder builder = ImmutableDictionary.CreateBuilder<string, uint>();
                                int dictCount = reader.ReadMapHeader();

                                for (int nIndex = 0; nIndex < dictCount; ++nIndex)
                                {
                                    string key = reader.ReadString();
                                    uint value = reader.ReadUInt32();
                                    builder.Add(key, value);
                                }

                                metadataContainer._unsignedIntegers = builder.ToImmutable();
                                break;
                            }

                            #endregion

                            #region Doubles

                            case 2:
                            {
                                if (reader.TryReadNil())
                                    continue;
                                ImmutableDictionary<string, double>.Builder builder = ImmutableDictionary.CreateBuilder<string, double>();
                                int dictCount = reader.ReadMapHeader();

                                for (int nIndex = 0; nIndex < dictCount; ++nIndex)
                                {
                                    string key = reader.ReadString();
                                    double value = reader.ReadDouble();
                                    builder.Add(key, value);
                                }

                                metadataContainer._doubles = builder.ToImmutable();
                                break;
                            }

                            #endregion

                            #region Booleans

                            case 3:
                            {
                                if (reader.TryReadNil())
                                    continue;
                                ImmutableDictionary<string, bool>.Builder builder = ImmutableDictionary.CreateBuilder<string, bool>();
                                int dictCount = reader.ReadMapHeader();

                                for (int nIndex = 0; nIndex < dictCount; ++nIndex)
                                {
                                    string key = reader.ReadString();
                                    bool value = reader.ReadBoolean();
                                    builder.Add(key, value);
                                }

                                metadataContainer._booleans = builder.ToImmutable();
                                break;
                            }

                            #endregion

                            #region DateTimes

                            case 4:
                            {
                                if (reader.TryReadNil())
                                    continue;
                                // This must be the same native formatter that Serialize used at
                                // slot 4. A different DateTime encoding would misread the values.
                                IMessagePackFormatter<DateTime> dateTimeFormatter = NativeDateTimeResolver.Instance.GetFormatter<DateTime>();
                                ImmutableDictionary<string, DateTime>.Builder builder = ImmutableDictionary.CreateBuilder<string, DateTime>();
                                int dictCount = reader.ReadMapHeader();

                                for (int nIndex = 0; nIndex < dictCount; ++nIndex)
                                {
                                    string key = reader.ReadString();
                                    DateTime value = dateTimeFormatter.Deserialize(ref reader, options);
                                    builder.Add(key, value);
                                }

                                metadataContainer._dateTimes = builder.ToImmutable();
                                break;
                            }

                            #endregion

                            #region Strings

                            case 5:
                            {
                                if (reader.TryReadNil())
                                    continue;
                                ImmutableDictionary<string, string>.Builder builder = ImmutableDictionary.CreateBuilder<string, string>();
                                int dictCount = reader.ReadMapHeader();

                                for (int nIndex = 0; nIndex < dictCount; ++nIndex)
                                {
                                    string key = reader.ReadString();
                                    string value = reader.ReadString();
                                    builder.Add(key, value);
                                }

                                metadataContainer._strings = builder.ToImmutable();
                                break;
                            }

                            #endregion

                            #region Enums

                            case 6:
                            {
                                if (reader.TryReadNil())
                                    continue;
                                ImmutableDictionary<string, int>.Builder builder = ImmutableDictionary.CreateBuilder<string, int>();
                                int dictCount = reader.ReadMapHeader();

                                for (int nIndex = 0; nIndex < dictCount; ++nIndex)
                                {
                                    string key = reader.ReadString();
                                    int value = reader.ReadInt32();
                                    builder.Add(key, value);
                                }

                                metadataContainer._enums = builder.ToImmutable();
                                break;
                            }

                            #endregion
                        }
                    }
                }
                finally
                {
                    // Balances the DepthStep above on both normal and exceptional exits.
                    --reader.Depth;
                }

                return metadataContainer;
            }
        }
        
        /// <summary>
        /// Resolver handed to the serializer options. It gives MetadataContainer its custom
        /// formatter and passes every other type to StandardResolver.Instance.
        /// </summary>
        private class MetadataContainerResolver : IFormatterResolver
        {
            /// <remarks>
            /// Constructor.
            /// </remarks>
            private MetadataContainerResolver()
            {
            }
            public static readonly IFormatterResolver Instance = new MetadataContainerResolver();
            /// <summary>
            /// Fallback resolvers, tried in array order for any type other than MetadataContainer.
            /// </summary>
            private static readonly IFormatterResolver[] Resolvers = {StandardResolver.Instance};

            /// <inheritdoc />
            public IMessagePackFormatter<T> GetFormatter<T>()
            {
                return Cache<T>.Formatter;
            }

            /// <summary>
            /// A generic static class, so the formatter for each T is found once, in its static
            /// constructor, and then read as a plain field on every later GetFormatter&lt;T&gt;
            /// call.
            /// </summary>
            private static class Cache<T>
            {
                public static readonly IMessagePackFormatter<T> Formatter;

                static Cache()
                {
                    // Checked before the fallbacks, so the custom formatter wins over anything the
                    // standard resolver could offer for this type.
                    if (typeof(T) == typeof(MetadataContainer))
                    {
                        Formatter = new MetadataContainerMessagePackFormatter() as IMessagePackFormatter<T>;
                        return;
                    }

                    // The first resolver returning a non-null formatter is used. If none does,
                    // Formatter stays null for that T.
                    foreach (IFormatterResolver resolver in Resolvers)
                    {
                        IMessagePackFormatter<T> f = resolver.GetFormatter<T>();
                        if (f != null)
                        {
                            Formatter = f;
                            return;
                        }
                    }
                }
            }
        }
    }
}
