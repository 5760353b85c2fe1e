using System;
using System.Text;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// This class will be used to write a string attributes in a dataset
/// </summary>
public sealed class DataSetStringAttributeWriter
{
    private readonly SafeDataSetHandle _dataSetHandle;

    public DataSetStringAttributeWriter(SafeDataSetHandle dataSetHandle)
    {
        _dataSetHandle = dataSetHandle;
    }

    /// <summary>
    /// Writes a scalar UTF-8 string attribute on the dataset.
    /// </summary>
    public unsafe void Write(string name, string data)
    {
        using var dataType = SafeHDF.NewType(H5T.C_S1);
        // The initial size is the UTF-8 byte count; the attribute is created with this size.
        dataType.SetSize((ulong)Encoding.UTF8.GetByteCount(data));
        dataType.SetEncoding(H5T.cset_t.UTF8);
        using var dataSpace = SafeHDF.NewDataSpace();
        using var attribute = SafeHDF.NewAttribute(name, _dataSetHandle, dataSpace, dataType);
        // Depending on "data" this encoding might still result in a dataset length
        // that is larger than what we think we should be requesting.
        using var buffer = new SafeByteBuffer(Encoding.UTF8.GetMaxByteCount(data.Length));
        var actualByteLength = Encoding.UTF8.GetBytes(data, 0, data.Length, buffer.Buffer, 0);
        // The memory type is resized to the encoded byte count, e.g. "é" has 1 character but 2
        // bytes, so the memory type and the attribute type match.
        dataType.SetSize((ulong)actualByteLength);
        fixed (byte* p = buffer.Buffer)
        {
            _ = H5Helper.ThrowOnError(H5A.write(attribute.Id, dataType.Id, new IntPtr(p)));
        }
    }
}
