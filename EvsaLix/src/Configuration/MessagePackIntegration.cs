/*
 * Holds the MessagePack options shared by the serializers: Standard options whose resolver asks a
 * fixed list of resolvers in order and keeps the first formatter offered for each type. That
 * per-type choice is computed once in a static generic cache. ForceSizePrimitiveObjectResolver
 * sits ahead of the standard resolver. Integer types, their nullable forms and their arrays are
 * therefore written with MessagePack's fixed-size encodings instead of the smallest encoding for
 * each value.
 */
using EvsaLix.Diagnostics;

using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;

namespace EvsaLix.Configuration
{
    public static class MessagePackIntegration
    {
        public static IAppLogger? Logger { get; set; }

        /// <summary>
        /// Created once during type initialization and read by the discriminated formatter and
        /// resolver for their fallback formatters.
        /// </summary>
        public static readonly MessagePackSerializerOptions DefaultOptions = MessagePackSerializerOptions.Standard.WithResolver(DefaultMessagePackFormatterResolver.Instance);

        private class DefaultMessagePackFormatterResolver : IFormatterResolver
        {
            public static readonly IFormatterResolver Instance = new DefaultMessagePackFormatterResolver();

            /// <summary>
            /// Order decides the winner: a type an earlier resolver handles never reaches the later
            /// ones, so the fixed-size integer formatters take precedence over StandardResolver's
            /// compact forms.
            /// </summary>
            private static readonly IFormatterResolver[] Resolvers =
            {
                // Prefer using native DateTime resolver over legacy timestamp
                NativeDateTimeResolver.Instance,
                ForceSizePrimitiveObjectResolver.Instance,
                AttributeFormatterResolver.Instance,
                StandardResolver.Instance
            };

            private DefaultMessagePackFormatterResolver()
            {
            }

            public IMessagePackFormatter<T>? GetFormatter<T>() => Cache<T>.Formatter;

            private static class Cache<T>
            {
                public static readonly IMessagePackFormatter<T>? Formatter;

                /// <summary>
                /// Runs once per T; if no resolver offers a formatter, Formatter stays null and
                /// GetFormatter returns null for T.
                /// </summary>
                static Cache()
                {
                    foreach (IFormatterResolver resolver in Resolvers)
                    {
                        if (resolver.GetFormatter<T>() is not IMessagePackFormatter<T> formatter)
                            continue;

                        Formatter = formatter;
                        return;
                    }
                }
            }
        }

        internal sealed class ForceSizePrimitiveObjectResolver : IFormatterResolver
        {
            public static readonly ForceSizePrimitiveObjectResolver Instance = new ForceSizePrimitiveObjectResolver();

            private ForceSizePrimitiveObjectResolver()
            {
            }

            public IMessagePackFormatter<T>? GetFormatter<T>() => FormatterCache<T>.Formatter;

            private static class FormatterCache<T>
            {
                /// <summary>
                /// The map lookup happens once per T; a type with no entry gives null, letting the
                /// composite resolver move on to the next resolver.
                /// </summary>
                public static readonly IMessagePackFormatter<T>? Formatter = (IMessagePackFormatter<T>?)Helper.GetFormatter(typeof(T));
            }

            private static class Helper
            {
                /// <summary>
                /// Covers the signed and unsigned 8- to 64-bit integers, their nullable forms, and
                /// arrays of each except byte, so byte[] falls through to the later resolvers.
                /// </summary>
                private static readonly Dictionary<Type, object> FormatterMap = new()
                {
                    { typeof(short), ForceInt16BlockFormatter.Instance },
                    { typeof(int), ForceInt32BlockFormatter.Instance },
                    { typeof(long), ForceInt64BlockFormatter.Instance },
                    { typeof(ushort), ForceUInt16BlockFormatter.Instance },
                    { typeof(uint), ForceUInt32BlockFormatter.Instance },
                    { typeof(ulong), ForceUInt64BlockFormatter.Instance },
                    { typeof(byte), ForceByteBlockFormatter.Instance },
                    { typeof(sbyte), ForceSByteBlockFormatter.Instance },
                    { typeof(short?), NullableForceInt16BlockFormatter.Instance },
                    { typeof(int?), NullableForceInt32BlockFormatter.Instance },
                    { typeof(long?), NullableForceInt64BlockFormatter.Instance },
                    { typeof(ushort?), NullableForceUInt16BlockFormatter.Instance },
                    { typeof(uint?), NullableForceUInt32BlockFormatter.Instance },
                    { typeof(ulong?), NullableForceUInt64BlockFormatter.Instance },
                    { typeof(byte?), NullableForceByteBlockFormatter.Instance },
                    { typeof(sbyte?), NullableForceSByteBlockFormatter.Instance},
                    { typeof(short[]), ForceInt16BlockArrayFormatter.Instance },
                    { typeof(int[]), ForceInt32BlockArrayFormatter.Instance },
                    { typeof(long[]), ForceInt64BlockArrayFormatter.Instance },
                    { typeof(ushort[]), ForceUInt16BlockArrayFormatter.Instance },
                    { typeof(uint[]), ForceUInt32BlockArrayFormatter.Instance },
                    { typeof(ulong[]), ForceUInt64BlockArrayFormatter.Instance },
                    { typeof(sbyte[]), ForceSByteBlockArrayFormatter.Instance }
                };

                public static object? GetFormatter(Type type) => FormatterMap.TryGetValue(type, out object? formatter) ? formatter : null!;
            }
        }
    }
}
