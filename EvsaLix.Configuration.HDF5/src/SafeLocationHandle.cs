/*
 * Wraps either a file id or a group id, depending on which factory built it, and closes it with
 * H5F.close or H5G.close to match. A group handle may also own the link-creation list it was made
 * with.
 */
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

public sealed class SafeLocationHandle : SafeHDF5Handle
{
    private readonly SafeLinkHandle _linkHandle;
    private readonly string _groupName;

    private SafeLocationHandle(long id,
        bool isfile,
        SafeLinkHandle linkHandle = null,
        string? groupName = null) : base(id)
    {
        _linkHandle = linkHandle;
        if (isfile)
        {
            IsFileHandle = true;
        }
        else
        {
            IsGroupHandle = true;
        }

        _groupName = groupName;
    }

    public bool IsGroupHandle { get; }

    public bool IsFileHandle { get; }

    /// <summary>
    /// FileId, GroupId and FileOrGroupId all return the same id, whichever kind the handle holds.
    /// </summary>
    public long FileId => Id;

    public long GroupId => Id;

    public long FileOrGroupId => Id;

    public static SafeLocationHandle ForFile(long fileId)
    {
        return new(fileId, true);
    }

    public static SafeLocationHandle ForGroup(long groupId,
        SafeLinkHandle linkHandle,
        string groupName)
    {
        return new(groupId, false, linkHandle, groupName);
    }

    protected override void Close(long id)
    {
        if (IsFileHandle)
        {
            H5F.close(id);
        }
        else
        {
            H5G.close(id);
        }
    }

    /// <summary>
    /// The link list is disposed only on the disposing path, after the location id has closed; on
    /// finalization the list is left to its own finalizer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (disposing)
        {
            _linkHandle?.Dispose();
        }
    }
}
