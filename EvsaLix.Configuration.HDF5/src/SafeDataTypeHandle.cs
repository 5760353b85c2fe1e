using System;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// Owns a data type id; its size and character set can be read and changed.
/// </summary>
public sealed class SafeDataTypeHandle : SafeHDF5Handle
{
    public SafeDataTypeHandle(long id) : base(id)
    {
    }

    public ulong GetSize()
    {
        return (ulong)H5T.get_size(Id).ToInt64();
    }

    public void SetSize(ulong size)
    {
        H5Helper.ThrowOnError(H5T.set_size(Id, new IntPtr((long)size)));
    }

    public H5T.cset_t GetEncoding()
    {
        return H5T.get_cset(Id);
    }

    public void SetEncoding(H5T.cset_t encoding)
    {
        H5Helper.ThrowOnError(H5T.set_cset(Id, encoding));
    }

    /// <summary>
    /// Whether this type describes the same values as the given type.
    /// </summary>
    public bool Matches(long type)
    {
        return H5Helper.AsBoolean(H5T.equal(Id, type));
    }

    protected override void Close(long id)
    {
        H5T.close(id);
    }
}
