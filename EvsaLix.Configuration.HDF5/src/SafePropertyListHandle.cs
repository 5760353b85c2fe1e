/*
 * Wraps an HDF5 property-list id, such as a data-set creation list, and closes it with H5P.close
 * on disposal.
 */
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

public sealed class SafePropertyListHandle : SafeHDF5Handle
{
    public SafePropertyListHandle(long propertyListHandle) : base(propertyListHandle)
    {
    }

    protected override void Close(long id)
    {
        H5P.close(id);
    }
}
