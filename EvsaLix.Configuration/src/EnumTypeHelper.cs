namespace EvsaLix.Configuration
{
    using System;
    using System.Collections.Immutable;
    using System.Linq;
    using System.Reflection;
    /// <summary>
    /// Provides a helper to resolve enum types during unserialization
    /// </summary>
    public static class EnumTypeHelper
    {
        /// <summary>
        /// The cache is replaced as a whole with an immutable snapshot, so readers need no lock.
        /// </summary>
        private static ImmutableDictionary<string, Type> EnumTypes = ImmutableDictionary<string, Type>.Empty;

        private static void RefreshEnumTypes()
        {
            // Dynamic assemblies are skipped because GetExportedTypes throws NotSupportedException
            // for them. Deduplicating by full name keeps ToImmutableDictionary from throwing on
            // duplicate keys.
            EnumTypes = AppDomain.CurrentDomain
                .GetAssemblies().Where(a => a.IsDynamic == false)
                .SelectMany(s => s.GetExportedTypes())
                .Where(t => t.IsEnum)
                .Select(t => (t.FullName, t))
                .Distinct(t => t.FullName)
                .ToImmutableDictionary(t => t.FullName, t => t.t);
        }

        /// <summary>
        /// Gets the type of the enum from a type name.
        /// </summary>
        /// <param name="enumTypeFullName">Full name of the enum type.</param>
        public static Type GetEnumType(string enumTypeFullName)
        {
            // A cache miss rescans every loaded assembly, so enums loaded later are found. A name
            // that never resolves causes a full rescan on every call.
            if (!EnumTypes.ContainsKey(enumTypeFullName))
            {
                RefreshEnumTypes();
            }

            return EnumTypes.TryGetValue(enumTypeFullName, out Type value) ? value : null;
        }
    }
}
