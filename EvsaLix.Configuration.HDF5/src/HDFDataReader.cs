/*
 * Turns stored data sets and groups back into objects: the type and assembly names recorded in
 * their attributes are bound to a Type, which the serializer or Activator then uses. BindToType
 * uses the serializer's SerializationBinder when it has one, and otherwise builds the type from a
 * SerializationTypeIdentifier.
 */
using System;
using System.Runtime.Serialization;
using EvsaLix.Diagnostics;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// Reads values back using the type their attributes record.
/// </summary>
internal sealed class HDFDataReader
{
    private readonly IHDF5Serializer _serializer;

    public HDFDataReader(IAppLogger logger, IHDF5Serializer serializer)
    {
        _serializer = serializer;
    }

    public object ExtractObjectFromDataSet(HDFDataSet dataSet)
    {
        var attributes = dataSet.ReadAttributes();
        // A missing attribute leaves its name null, and that null is passed on to BindToType as it
        // is.
        attributes.TryGetValue(ReservedHDFAttributes.TYPE_ATTRIBUTE, out var typeName);
        attributes.TryGetValue(ReservedHDFAttributes.ASSEMBLY_ATTRIBUTE, out var assemblyName);

        return _serializer.Deserialize(BindToType(assemblyName, typeName), dataSet, attributes);
    }

    /// <summary>
    /// Null unless the group was written as a surrogate's state.
    /// </summary>
    public IPersistenceSurrogate ExtractSurrogateForGroup(HDFGroup group)
    {
        if (group.ReadAttribute(ReservedHDFAttributes.SERIALIZED_AS_ATTRIBUTE) != HDFSerializedAs.SURROGATE.ToString())
        {
            return null;
        }

        var surrogateType = BindToType(
            group.ReadAttribute(ReservedHDFAttributes.SURROGATE_ASSEMBLY_ATTRIBUTE),
            group.ReadAttribute(ReservedHDFAttributes.SURROGATE_TYPE_ATTRIBUTE));

        // A type that does not implement IPersistenceSurrogate also gives null here, as a group
        // not written as a surrogate does.
        return Activator.CreateInstance(surrogateType) as IPersistenceSurrogate;
    }

    private Type BindToType(string assemblyName, string typeName)
    {
        return _serializer.Binder is SerializationBinder binder
            ? binder.BindToType(assemblyName, typeName)
            : new SerializationTypeIdentifier(assemblyName, typeName).CreateType();
    }
}
