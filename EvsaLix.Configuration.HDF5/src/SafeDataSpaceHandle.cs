using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// Owns a data space id and closes it with H5S.close.
/// </summary>
public sealed class SafeDataSpaceHandle : SafeHDF5Handle
{
    public SafeDataSpaceHandle(long id) : base(id)
    {
    }

    protected override void Close(long id)
    {
        H5S.close(id);
    }
}
