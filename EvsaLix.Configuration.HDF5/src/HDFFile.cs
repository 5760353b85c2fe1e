using System;
using System.IO;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// An open HDF5 file. Groups are opened, or created when missing, for the length of one callback.
/// </summary>
public sealed class HDFFile : IDisposable
{
    private readonly SafeLocationHandle _handle;

    /// <summary>
    /// Create and Truncate start an empty file; Open keeps the content, read-only unless the access
    /// writes.
    /// </summary>
    public HDFFile(string fileName, FileMode mode, FileAccess access)
    {
        long fileId = mode is FileMode.Create or FileMode.CreateNew or FileMode.Truncate
            ? H5F.create(fileName, H5F.ACC_TRUNC, H5P.DEFAULT, H5P.DEFAULT)
            : H5F.open(fileName, access == FileAccess.Read ? H5F.ACC_RDONLY : H5F.ACC_RDWR, H5P.DEFAULT);

        _handle = SafeLocationHandle.ForFile(H5Helper.ThrowOnError(fileId));
    }

    public void OpenSubGroup(string groupName, Action<HDFGroup> action)
    {
        OpenSubGroup<object>(groupName, group =>
        {
            action(group);
            return null;
        });
    }

    public T OpenSubGroup<T>(string groupName, Func<HDFGroup, T> func)
    {
        return HDFGroup.Open(_handle, groupName, groupName, func);
    }

    public void Dispose()
    {
        _handle.Dispose();
    }
}
