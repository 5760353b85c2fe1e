using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// Owns a data set id and, when the data set was created here, its link creation list.
/// </summary>
public sealed class SafeDataSetHandle : SafeHDF5Handle
{
    private readonly SafeLinkHandle _linkHandle;

    public SafeDataSetHandle(long id, SafeLinkHandle linkHandle = null) : base(id)
    {
        _linkHandle = linkHandle;
    }

    public SafeDataTypeHandle GetDataType()
    {
        return new(H5Helper.ThrowOnError(H5D.get_type(Id)));
    }

    public SafeDataSpaceHandle GetDataSpace()
    {
        return new(H5Helper.ThrowOnError(H5D.get_space(Id)));
    }

    public ulong GetStorageSize()
    {
        return H5D.get_storage_size(Id);
    }

    protected override void Close(long id)
    {
        H5D.close(id);
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (disposing)
        {
            _linkHandle?.Dispose();
        }
    }
}
