using System.Runtime.Serialization;

namespace EvsaLix.Configuration;

/// <summary>
/// Binds only the types that persisted state and settings hold: this program's own types, and
/// value types, strings, arrays and generic collections of them. Any other type named in the data
/// is refused, so data read from outside builds no other type.
/// </summary>
public sealed class PersistedTypeBinder : SerializationBinder
{
    private static readonly string[] ProgramAssemblyPrefixes = { "EvsaLix", "Fenreria", "M2.", "MotionUtility" };

    private readonly SerializationBinder? _names;

    /// <param name="names">Maps stored names to current types before the check; null loads them as named.</param>
    public PersistedTypeBinder(SerializationBinder? names = null) => _names = names;

    /// <inheritdoc />
    public override Type BindToType(string assemblyName, string typeName)
    {
        var type = _names?.BindToType(assemblyName, typeName) ?? Type.GetType($"{typeName}, {assemblyName}", true);
        return IsPersisted(type) ? type : throw new SerializationException($"Type '{typeName}' is not a persisted type.");
    }

    /// <summary>
    /// Determines whether <paramref name="type"/> is one that persisted data may name.
    /// </summary>
    public static bool IsPersisted(Type type)
    {
        if (type.IsArray)
            return IsPersisted(type.GetElementType()!);

        if (type.IsGenericType && !type.GetGenericArguments().All(IsPersisted))
            return false;

        return type == typeof(string) || type == typeof(object)
               || (type.Namespace == "System" && type.IsValueType)
               || (type.Namespace == "System.Collections.Generic" && type.IsGenericType)
               || ProgramAssemblyPrefixes.Any(p => type.Assembly.GetName().Name.StartsWith(p, StringComparison.Ordinal));
    }
}
