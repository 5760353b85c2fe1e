/*
 * Reads a string attribute attached to an HDF5 location. The buffer is sized from the attribute's
 * stored type. The bytes are read with the matching native type and decoded as ASCII when the type
 * says so, and as UTF-8 otherwise.
 */
using System;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

public sealed class GroupStringAttributeReader
{
    private readonly SafeLocationHandle _location;

    public GroupStringAttributeReader(SafeLocationHandle location)
    {
        _location = location;
    }

    public unsafe string Read(string attribute)
    {
        using var attributeHandle = SafeHDF.OpenAttribute(attribute, _location);
        using var dataType = new SafeDataTypeHandle(H5Helper.ThrowOnError(H5A.get_type(attributeHandle.Id)));

        var sizeInBytes = H5T.get_size(dataType.Id);
        var byteCount = (int)sizeInBytes.ToInt64();

        using var buffer = new SafeByteBuffer(byteCount);

        using var nativeType =
            new SafeDataTypeHandle(H5Helper.ThrowOnError(H5T.get_native_type(dataType.Id, H5T.direction_t.ASCEND)));

        fixed (byte* p = buffer.Buffer)
        {
            _ = H5Helper.ThrowOnError(H5A.read(attributeHandle.Id, nativeType.Id, new IntPtr(p)));
        }

        // Decodes the whole stored size, so any padding bytes within it become characters of the
        // result.
        return dataType.GetEncoding() == H5T.cset_t.ASCII
            ? System.Text.Encoding.ASCII.GetString(buffer.Buffer, 0, byteCount)
            : System.Text.Encoding.UTF8.GetString(buffer.Buffer, 0, byteCount);
    }
}
