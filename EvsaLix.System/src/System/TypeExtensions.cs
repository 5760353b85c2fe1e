namespace System
{
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Extension methods for .NET types.
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>
        /// Determines whether a type implements the given interface type
        /// </summary>
        /// <typeparam name="T">The interface to check for</typeparam>
        /// <param name="type">The extended method</param>
        /// <returns>True if the type implements the interface, otherwise false</returns>
        public static bool ImplementsInterface<T>(this Type type) =>
            type.ImplementsInterface(typeof(T));

        /// <summary>
        /// Determines whether a type implements the given interface type
        /// </summary>
        /// <param name="type">The extended method</param>
        /// <param name="interfaceType">The interface to check for</param>
        /// <returns>True if the type implements the interface, otherwise false</returns>
        public static bool ImplementsInterface(this Type type, Type interfaceType)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            // A class type is rejected up front, so it is never reported as simply not
            // implemented.
            if (!interfaceType.IsInterface)
                throw new ArgumentException("The type specified is not an interface.");

            // GetInterfaces includes interfaces inherited through base classes and other
            // interfaces. An open generic such as IEnumerable<> never equals a closed one such as
            // IEnumerable<int>.
            return type.GetInterfaces().Contains(interfaceType);
        }

        /// <summary>
        /// Determines whether a type implements the given interface type
        /// </summary>
        /// <typeparam name="T">The interface to check for</typeparam>
        /// <param name="type">The extended method</param>
        /// <returns>True if the type implements the interface, otherwise false</returns>
        public static bool ImplementsInterfaceExclusively<T>(this Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            var inter = typeof(T);

            if (!inter.IsInterface)
                throw new ArgumentException("The type specified is not an interface.");

            var interfaces = type.GetInterfaces().ToList();
            // Because the list is flattened, "exclusively" means T is the only interface anywhere
            // in the hierarchy. A type implementing only IList<int> reports several interfaces and
            // fails.
            return interfaces.Count == 1 && interfaces[0] == inter;
        }

        /// <summary>
        /// Helper method to obtain the assembly for an object or type, s that objects or types can be used to locate
        /// resources in assemblies which are embedded.
        /// </summary>
        /// <param name="item">The type.</param>
        /// <returns></returns>
        public static Assembly AssemblyOf(this object item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // Uses the runtime type, so a derived instance yields the derived class's assembly.
            return (item as Type ?? item.GetType()).Assembly;
        }
    }
}
