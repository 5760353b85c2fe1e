using System;
using System.Text;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// This class will be used to write a string attributes in a "grouped" dataset,
/// by providing the HDF GroupId as the initial "location" of the dataset.
/// </summary>
public sealed class GroupStringAttributeWriter
{
    private readonly SafeLocationHandle _groupHandle;

    public GroupStringAttributeWriter(SafeLocationHandle groupHandle)
    {
        // Rejected here so a null handle fails at construction rather than inside native code.
        _groupHandle = groupHandle ?? throw new ArgumentNullException(nameof(groupHandle));
    }

    /// <summary>
    /// Writes a scalar UTF-8 string attribute on the group.
    /// </summary>
    public unsafe void Write(string name, string data)
    {
        using var dataType = SafeHDF.NewType(H5T.C_S1);
        // The attribute is created with the UTF-8 byte count as its size.
        dataType.SetSize((ulong)Encoding.UTF8.GetByteCount(data));
        dataType.SetEncoding(H5T.cset_t.UTF8);
        using var dataSpace = SafeHDF.NewDataSpace();
        using var attribute = SafeHDF.NewAttribute(name, _groupHandle, dataSpace, dataType);
        // Depending on "data" this encoding might still result in a dataset length
        // that is larger than what we think we should be requesting.
        using var buffer = new SafeByteBuffer(Encoding.UTF8.GetMaxByteCount(data.Length));
        var actualByteLength = Encoding.UTF8.GetBytes(data, 0, data.Length, buffer.Buffer, 0);
        // The memory type is set to the encoded byte count, the size the attribute was created
        // with.
        dataType.SetSize((ulong)actualByteLength);
        fixed (byte* p = buffer.Buffer)
        {
            _ = H5Helper.ThrowOnError(H5A.write(attribute.Id, dataType.Id, new IntPtr(p)));
        }
    }
}
