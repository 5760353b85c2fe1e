using System;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// Writes one value as a new data set through the serializer.
/// </summary>
internal sealed class HDFDataWriter
{
    private readonly IHDF5Serializer _serializer;

    public HDFDataWriter(IHDF5Serializer serializer)
    {
        _serializer = serializer;
    }

    public void WriteObjectToDataSet(HDFGroup group, string key, object value)
    {
        group.OpenDataSet<object>(key, dataSet =>
        {
            _serializer.Serialize(value.GetType(), dataSet, value);
            return null;
        });
    }

    /// <summary>
    /// The same "Type" and "Assembly" attributes the serializer puts on data sets, here on a group.
    /// </summary>
    public static void WriteStandardAttributes(Type type, GroupStringAttributeWriter writer)
    {
        writer.Write(ReservedHDFAttributes.TYPE_ATTRIBUTE, type.ToString());
        writer.Write(ReservedHDFAttributes.ASSEMBLY_ATTRIBUTE, type.Assembly.GetName().Name);
    }
}
