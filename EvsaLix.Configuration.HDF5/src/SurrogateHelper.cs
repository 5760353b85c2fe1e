/*
 * Finds the persistence surrogate for a type and caches the result per type. A type that itself
 * implements IPersistenceSurrogate gets an instance of itself. Any other type is checked for a
 * PersistenceSurrogateAttribute that names the surrogate type, and a type without that attribute
 * is cached as (false, default).
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace EvsaLix.Configuration.HDF5
{
    internal static class SurrogateHelper
    {
        /// <summary>
        /// Caches attribute lookups per type, including types that have no surrogate.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, (bool Exists, IPersistenceSurrogate Surrogate)> SurrogatesByType = new ConcurrentDictionary<Type, (bool Exists, IPersistenceSurrogate Surrogate)>();

        private static readonly ConcurrentDictionary<Type, IPersistenceSurrogate> Surrogates = new ConcurrentDictionary<Type, IPersistenceSurrogate>();

        public static (bool Exists, IPersistenceSurrogate Surrogate) GetSurrogate(Type type)
        {
            if (type.ImplementsInterface<IPersistenceSurrogate>())
            {
                // Instances come from Activator.CreateInstance, so surrogate types need a public
                // parameterless constructor.
                return (true, Surrogates.GetOrAdd(type, t => Activator.CreateInstance(type) as IPersistenceSurrogate));
            }

            return SurrogatesByType.GetOrAdd(type,
                t =>
                {
                    var attribute = t.GetCustomAttribute<PersistenceSurrogateAttribute>();

                    if (attribute == null)
                    {
                        return (false, default);
                    }

                    return (true, Activator.CreateInstance(attribute.SurrogateType) as IPersistenceSurrogate);
                });
        }
    }
}
