/*
 * Writes each value of an IDiscriminatedType base as a two-element MessagePack array: its
 * TypeDiscriminator, then the value serialized as its runtime type. It reads such arrays back into
 * the matching concrete class. Reading maps the discriminator to a type through a per-instance
 * dictionary keyed by full type name, so a value resolves only when its discriminator equals such
 * a name. The dictionary is rebuilt from every loaded assembly whenever an unseen discriminator
 * arrives, which picks up assemblies loaded after earlier reads.
 */
using MessagePack;
using MessagePack.Formatters;

using System.Collections.Immutable;
using System.Reflection;

namespace EvsaLix.Configuration
{
    /// <summary>
    /// Discriminated type message pack formatter
    /// </summary>
    /// <typeparam name="T">the base type</typeparam>
    public sealed class DiscriminatedTypeMessagePackFormatter<T> : IMessagePackFormatter<T> where T : IDiscriminatedType
    {
        public void Serialize(ref MessagePackWriter writer, T value, MessagePackSerializerOptions options)
        {
            if (value is null)
            {
                writer.WriteNil();
                return;
            }

            writer.WriteArrayHeader(2);
            writer.Write(value.TypeDiscriminator);

            // When the default resolver has no formatter for the runtime type, nil fills the
            // second slot so the array still holds the two elements its header promised.
            if (MessagePackIntegration.DefaultOptions.Resolver.GetFormatterDynamic(value.GetType()) is null)
            {
                writer.WriteNil();
                return;
            }

            // Serializing by the runtime type rather than T writes the derived type's members; the
            // caller's options are kept but with the default resolver swapped in.
            MessagePackSerializer.Serialize(value.GetType(), ref writer, value, options.WithResolver(MessagePackIntegration.DefaultOptions.Resolver));
        }

        public T Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
                return default!;

            // DepthStep raises the reader's nesting depth against the security limit; the
            // decrement before returning balances it.
            options.Security.DepthStep(ref reader);

            string? discriminator = null;
            T value = default!;
            // Elements are read by position: index 0 is the discriminator, index 1 the value, and
            // extras are skipped; an array shorter than two leaves the result at default.
            int len = reader.ReadArrayHeader();

            for (int i = 0; i < len; i++)
            {
                switch (i)
                {
                    case 0:
                        discriminator = reader.ReadString();
                        break;
                    case 1:
                        if (string.IsNullOrEmpty(discriminator))
                        {
                            reader.Skip();
                            break;
                        }

                        // A miss triggers a full rescan, and a discriminator that still matches no
                        // type causes another rescan each time it is read.
                        if (!_discriminatedTypes.ContainsKey(discriminator!))
                            RefreshTypes();

                        if (!_discriminatedTypes.TryGetValue(discriminator!, out Type? valueType))
                        {
                            reader.Skip();
                            value = default!;
                            break;
                        }

                        // Manually call dynamic resolver
                        if (MessagePackIntegration.DefaultOptions.Resolver.GetFormatterDynamic(valueType) is null)
                        {
                            reader.Skip();
                            value = default!;
                            break;
                        }

                        // An object not assignable to T yields default rather than an exception.
                        value = MessagePackSerializer.Deserialize(valueType, ref reader, options.WithResolver(MessagePackIntegration.DefaultOptions.Resolver)) is T typed ? typed : default!;
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            reader.Depth--;
            return value;
        }

        /// <summary>
        /// Replaces the whole dictionary with every non-abstract class assignable to T, keyed by
        /// FullName; two such classes sharing a full name in different assemblies make
        /// ToImmutableDictionary throw.
        /// </summary>
        private void RefreshTypes() => _discriminatedTypes = AppDomain.CurrentDomain.GetAssemblies().
            SelectMany(s => GetLoadableTypes(s)).
            Where(type =>
            {
                Type baseType = typeof(T);
                try
                {
                    return baseType.IsAssignableFrom(type) && type.IsClass && !type.IsAbstract;
                }
                catch (TypeLoadException)
                {
                    return false;
                }
            }).
            ToImmutableDictionary(t => t.FullName!, t => t);

        /// <summary>
        /// When some types fail to load, ReflectionTypeLoadException.Types holds null in their
        /// places; OfType drops those so the loadable types are still scanned.
        /// </summary>
        private static Type[] GetLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.OfType<Type>().ToArray();
            }
        }

        /// <summary>
        /// Starts empty, so the first value read with a discriminator always triggers a scan.
        /// </summary>
        ImmutableDictionary<string, Type> _discriminatedTypes = ImmutableDictionary<string, Type>.Empty;
    }
}
