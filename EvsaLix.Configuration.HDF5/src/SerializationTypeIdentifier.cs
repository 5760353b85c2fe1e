/*
 * Holds an assembly name and a type name, and resolves them to a runtime Type through the
 * assembly-qualified form 'TypeName, AssemblyName'. Type.GetType returns null when the type cannot
 * be found.
 */
using System;

namespace EvsaLix.Configuration.HDF5;

public class SerializationTypeIdentifier
{
    public SerializationTypeIdentifier(string assemblyName, string typeName)
    {
        AssemblyName = assemblyName;
        TypeName = typeName;
    }

    public string AssemblyName { get; }
    public string TypeName { get; }

    public Type CreateType()
    {
        return Type.GetType($"{TypeName}, {AssemblyName}");
    }
}
