/*
 * Maps type and assembly names stored in HDF5 files to types in the running process. BindToType
 * strips version, culture and public key token from the assembly name, then passes the type and
 * assembly names through every registered fixer in order, each one receiving the previous one's
 * output, and finally resolves the result. The fixers rename namespaces and assemblies, follow
 * types moved by TypeMovedAttribute, and force a few specific names. The class also tells the
 * serializer which types are written as strings, namely enums, FilePath and DirectoryPath, and how
 * to read them back.
 */
namespace EvsaLix.Configuration.HDF5
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Text.RegularExpressions;

    using EvsaLix;

    public class HDF5SerializationBinder : SerializationBinder, ISerializationBinder
    {
        /// <summary>
        /// Applied in the order added, so a later fixer sees names already rewritten by earlier
        /// ones.
        /// </summary>
        private readonly List<Func<(string typeName, string assemblyName), (string typeName, string assemblyName)>>
            _fixers = new List<Func<(string typeName, string assemblyName), (string typeName, string assemblyName)>>();

        public HDF5SerializationBinder()
        {
            // The first two fixers replace a literal namespace substring in both the type and the
            // assembly name; Regex.Escape makes the dots match only dots.
            AddFixer(
                tuple => 
                    new ValueTuple<string, string>(
                        FenreriaSharedRegex.Replace(
                            tuple.typeName, 
                            "Fenreria.UI.Client"), 
                        FenreriaSharedRegex.Replace(
                            tuple.assemblyName, 
                            "Fenreria.UI.Client")));

            AddFixer(
                tuple =>
                    new ValueTuple<string, string>(
                        FenreriaControlsRegex.Replace(
                            tuple.typeName,
                            "Fenreria.UI.Shell"),
                        FenreriaControlsRegex.Replace(
                            tuple.assemblyName,
                            "Fenreria.UI.Shell")));

            // Picks the first moved type whose simple Name ends the stored type name, ignoring
            // case, and replaces both names with that type's full name and assembly simple name.
            AddFixer(tuple =>
                {
                    var newType = ForwardedTypes.Value.FirstOrDefault(ft => tuple.typeName.CaseInsensitiveEndsWith(ft.Name));

                    if (newType == null)
                    {
                        return tuple;
                    }

                    return (newType.FullName, newType.Assembly.GetName().Name);
                });

            // Keeps the type name and only forces the assembly to System.Memory.
            AddFixer(tuple => 
                tuple.typeName.CaseInsensitiveStartsWith("system.memory") ? 
                    (tuple.typeName, "System.Memory") : 
                    tuple);

            // The whole type name is replaced with the fixed name, not just the matched prefix,
            // while the assembly name is kept.
            AddFixer(tuple =>
                tuple.typeName.CaseInsensitiveStartsWith("Fenreria.Interfaces.ResultEngine.EnergySource") ?
                    ("Fenreria.Interfaces.Frame.EnergySource", tuple.assemblyName) :
                    tuple);
        }

        public virtual int SerializeAsInt(Type type, object value)
        {
            // Works only when value is a boxed int; for any other boxed type the unboxing cast
            // throws.
            return (int)value;
        }

        public virtual bool PreferSerializeAsInt(Type type)
        {
            // The default binder prefers the int form for no type.
            return false;
        }

        public virtual string SerializeAsString(Type type, object value)
        {
            // Enums are written by name, and paths by their ToString form.
            return value.ToString();
        }

        public virtual bool PreferSerializeAsString(Type type)
        {
            if (type.IsEnum)
            {
                return true;
            }

            if (type == typeof(FilePath))
            {
                return true;
            }

            if (type == typeof(DirectoryPath))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reverses the string form: Enum.Parse is case-sensitive here and throws on an unknown
        /// name, and null means the binder does not handle the type.
        /// </summary>
        public virtual object TryDeserializeFromString(Type type, string stringValue)
        {
            if (type.IsEnum)
            {
                return Enum.Parse(type, stringValue);
            }

            if (type == typeof(FilePath))
            {
                return new FilePath(stringValue);
            }

            if (type == typeof(DirectoryPath))
            {
                return new DirectoryPath(stringValue);
            }

            return null;
        }

        public virtual object TryDeserializeFromInt(Type type, int intValue)
        {
            // Returns null for every type; subclasses can override to read the int form.
            return null;
        }

        protected void AddFixer(
            Func<(string typeName, string assemblyName), (string typeName, string assemblyName)> fixer)
        {
            // Delegate equality means the same method on the same target is registered only once.
            if (!_fixers.Contains(fixer))
            {
                _fixers.Add(fixer);
            }
        }

        public override Type BindToType(
            string assemblyName, 
            string typeName)
        {
            return GetBindingType(CleanType(new SerializationTypeIdentifier(assemblyName, typeName)));
        }

        protected virtual SerializationTypeIdentifier CleanType(SerializationTypeIdentifier serializationTypeIdentifier)
        {
            var newAssemblyName = SimpleNameRegex.Replace(
                serializationTypeIdentifier.AssemblyName,
                string.Empty).Trim(',', ' ');

            var newTypeName = serializationTypeIdentifier.TypeName;
            var workingAssemblyName = newAssemblyName;

            foreach (var fixer in this._fixers)
            {
                (string typeName, string assemblyName) resultTuple =
                    fixer(
                        (newTypeName, workingAssemblyName));

                newTypeName = resultTuple.typeName;
                workingAssemblyName = resultTuple.assemblyName;
            }

            return new SerializationTypeIdentifier(workingAssemblyName, newTypeName);
        }

        protected virtual Type GetBindingType(SerializationTypeIdentifier serializationTypeIdentifier)
        {
            return serializationTypeIdentifier.CreateType();
        }

        private static readonly Regex FenreriaSharedRegex = new Regex(
            Regex.Escape("Fenreria.UI.Shared"), 
            RegexOptions.Compiled);

        private static readonly Regex FenreriaControlsRegex = new Regex(
            Regex.Escape("Fenreria.UI.Controls"),
            RegexOptions.Compiled);

        /// <summary>
        /// The Culture and PublicKeyToken parts use greedy .*, so each one can consume the rest of
        /// the string up to its last comma or to the end.
        /// </summary>
        private static readonly Regex SimpleNameRegex = new Regex(
            @"(Version=\d+\.\d+\.\d+\.\d+,?|Culture=.*,|PublicKeyToken=.*[,\)]?)", 
            RegexOptions.Compiled);

        /// <summary>
        /// Built once on first use from the assemblies loaded at that moment. If
        /// Fenreria.Interfaces loads later, the list stays empty for the life of the process.
        /// </summary>
        private static readonly Lazy<List<Type>> ForwardedTypes = new Lazy<List<Type>>(FindForwardedTypes);

        private static List<Type> FindForwardedTypes()
        {
            // Looks only at assemblies already loaded, matching the simple name exactly.
            var interfaceAssembly = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(
                    a => a.GetName().Name == "Fenreria.Interfaces");

            if (interfaceAssembly == null)
            {
                // An empty list makes the moved-type fixer return every name unchanged.
                return Array.Empty<Type>().ToList();
            }

            // Reads assembly-level TypeMovedAttribute entries and keeps each one's destination
            // type.
            return interfaceAssembly.GetCustomAttributes(typeof(TypeMovedAttribute), false)
                .OfType<TypeMovedAttribute>()
                .Select(tf => tf.Destination)
                .ToList();
        }
    }
}
