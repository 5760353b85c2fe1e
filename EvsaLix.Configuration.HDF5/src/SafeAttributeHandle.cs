using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// Owns an attribute id and, when the attribute was created here, its creation list.
/// </summary>
public sealed class SafeAttributeHandle : SafeHDF5Handle
{
    private readonly SafeLinkHandle _linkHandle;

    public SafeAttributeHandle(long id, SafeLinkHandle linkHandle = null) : base(id)
    {
        _linkHandle = linkHandle;
    }

    protected override void Close(long id)
    {
        H5A.close(id);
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
