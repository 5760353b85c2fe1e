/*
 * Supplies DiscriminatedTypeMessagePackFormatter<T> for every T that implements IDiscriminatedType
 * and otherwise falls back to the shared default resolver from MessagePackIntegration. Each T's
 * formatter is chosen once, in the static constructor of Cache<T>, and returned from there on
 * every later call.
 */
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;

namespace EvsaLix.Configuration
{
    // note: should be used in combination with attribute resolver.
    public class DiscriminatedTypesMessagePackFormatterResolver : IFormatterResolver
    {
        public static readonly IFormatterResolver Instance = new DiscriminatedTypesMessagePackFormatterResolver();

        private static readonly Type DiscriminatedFormatterOpenGenericType = typeof(DiscriminatedTypeMessagePackFormatter<>);
        private static readonly IFormatterResolver[] Resolvers =
        {
            MessagePackIntegration.DefaultOptions.Resolver
        };

        private DiscriminatedTypesMessagePackFormatterResolver()
        {
        }

        public IMessagePackFormatter<T>? GetFormatter<T>() => Cache<T>.Formatter;

        /// <summary>
        /// If T neither implements IDiscriminatedType nor gets a formatter from the default
        /// resolver, Formatter stays null and GetFormatter returns null for T.
        /// </summary>
        private static class Cache<T>
        {
            public static readonly IMessagePackFormatter<T>? Formatter;

            static Cache()
            {
                if (typeof(T).ImplementsInterface<IDiscriminatedType>())
                {
                    Type formatterType = DiscriminatedFormatterOpenGenericType.MakeGenericType(typeof(T));
                    // Built by reflection because T is unconstrained here, while the formatter
                    // requires T to be an IDiscriminatedType, so the closed type cannot be named
                    // directly.
                    Formatter = Activator.CreateInstance(formatterType) as IMessagePackFormatter<T>;
                    return;
                }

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
}
