/*
 * Wraps a property-list id used at creation time and closes it with H5P.close.
 */
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

public sealed class SafeLinkHandle : SafeHDF5Handle
{
    public SafeLinkHandle(long id) : base(id)
    {
    }

    protected override void Close(long id)
    {
        H5P.close(id);
    }
}
