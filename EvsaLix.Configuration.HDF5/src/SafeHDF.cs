/*
 * Static helpers that wrap raw HDF5 identifiers from HDF.PInvoke in the disposable handle types,
 * to create or open data sets, attributes, data spaces, types and groups. Each create call builds
 * a creation property list set to UTF-8 character encoding, converts the name to a UTF-8 buffer,
 * and passes every native result through H5Helper.ThrowOnError before wrapping it. The property
 * list is wrapped as a SafeLinkHandle. On success it is handed to the returned handle, and on
 * failure it is disposed and the exception rethrown. Group opening is deferred inside a Lazy, so
 * path splitting, existence checks and creation run only when the group handle is first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

public static class SafeHDF
{
    /// <summary>
    /// Asks H5L.exists whether a link of this name exists under the file or group, and converts the
    /// tri-state result with H5Helper.AsBoolean. It tests for any link of that name, not
    /// specifically a data set.
    /// </summary>
    public static bool DataSetExists(string name, SafeLocationHandle locationHandle)
    {
        return H5Helper.AsBoolean(H5L.exists(locationHandle.FileOrGroupId,
            name,
            H5P.DEFAULT));
    }

    /// <summary>
    /// Both the current and the maximum extent equal size, so the data space is fixed-length. For
    /// example, size 3 gives dims [3] and maxdims [3].
    /// </summary>
    public static SafeDataSpaceHandle NewArrayDataSpace(ulong size)
    {
        unsafe
        {
            return new(H5Helper.ThrowOnError(H5S.create_simple(rank: 1, [size], [size])));
        }
    }

    /// <summary>
    /// Attaches a new attribute to a data set; the UTF-8 encoding set on the attribute-creation
    /// list decides how the name is stored.
    /// </summary>
    public static SafeAttributeHandle NewAttribute(string name,
        SafeDataSetHandle dataSetHandle,
        SafeDataSpaceHandle dataSpaceHandle,
        SafeDataTypeHandle dataTypeHandle)
    {
        long listHandleId = H5Helper.ThrowOnError(H5P.create(
            H5P.ATTRIBUTE_CREATE));

        // Wrapped at once so the catch block can release the property list if set_char_encoding or
        // H5A.create fails.
        SafeLinkHandle linkHandle = new(listHandleId);

        try
        {
            H5Helper.ThrowOnError(H5P.set_char_encoding(
                listHandleId, H5T.cset_t.UTF8));

            using SafeByteBuffer name8 = SafeByteBuffer.ForUTF8String(name);

            long attributeId = H5Helper.ThrowOnError(H5A.create(dataSetHandle.Id,
                name8.Buffer,
                dataTypeHandle.Id,
                dataSpaceHandle.Id,
                listHandleId,
                H5P.DEFAULT));

            // Ownership of linkHandle passes to the attribute handle here; the catch is not
            // reached on this path, so it is not disposed locally.
            return new(attributeId, linkHandle);
        }
        catch
        {
            linkHandle.Dispose();

            throw;
        }
    }

    /// <summary>
    /// Same sequence as the data-set overload, but the attribute is attached to a group or file
    /// through groupHandle.Id.
    /// </summary>
    public static SafeAttributeHandle NewAttribute(string name,
        SafeLocationHandle groupHandle,
        SafeDataSpaceHandle dataSpaceHandle,
        SafeDataTypeHandle dataTypeHandle)
    {
        long listHandleId = H5Helper.ThrowOnError(H5P.create(
            H5P.ATTRIBUTE_CREATE));

        SafeLinkHandle linkHandle = new(listHandleId);

        try
        {
            H5Helper.ThrowOnError(H5P.set_char_encoding(
                listHandleId, H5T.cset_t.UTF8));

            using SafeByteBuffer name8 = SafeByteBuffer.ForUTF8String(name);

            long attributeId = H5Helper.ThrowOnError(H5A.create(groupHandle.Id,
                name8.Buffer,
                dataTypeHandle.Id,
                dataSpaceHandle.Id,
                listHandleId,
                H5P.DEFAULT));

            return new(attributeId, linkHandle);
        }
        catch
        {
            linkHandle.Dispose();

            throw;
        }
    }

    /// <summary>
    /// Takes the caller's data-set creation property list, which carries chunking and compression
    /// when SpanDataSetWriter sets them. The caller keeps ownership of propertyListHandle; only the
    /// UTF-8 link-creation list is handed to the result.
    /// </summary>
    public static SafeDataSetHandle NewDataSet(string name,
        SafeLocationHandle locationHandle,
        SafeDataSpaceHandle dataSpaceHandle,
        SafeDataTypeHandle dataTypeHandle,
        SafePropertyListHandle propertyListHandle)
    {
        long listHandleId = H5Helper.ThrowOnError(H5P.create(
            H5P.LINK_CREATE));

        SafeLinkHandle linkHandle = new(listHandleId);

        try
        {
            H5Helper.ThrowOnError(H5P.set_char_encoding(
                listHandleId,
                H5T.cset_t.UTF8));

            using SafeByteBuffer name8 = SafeByteBuffer.ForUTF8String(name);

            long dataSetId = H5Helper.ThrowOnError(H5D.create(locationHandle.FileOrGroupId,
                name8.Buffer,
                dataTypeHandle.Id,
                dataSpaceHandle.Id,
                listHandleId,
                propertyListHandle.Id,
                H5P.DEFAULT));

            return new(dataSetId, linkHandle);
        }
        catch
        {
            linkHandle.Dispose();

            throw;
        }
    }

    /// <summary>
    /// Overload that uses the default data-set creation properties; used for scalar writes and by
    /// OpenOrCreateDataSet.
    /// </summary>
    public static SafeDataSetHandle NewDataSet(string name,
        SafeLocationHandle locationHandle,
        SafeDataSpaceHandle dataSpaceHandle,
        SafeDataTypeHandle dataTypeHandle)
    {
        long listHandleId = H5Helper.ThrowOnError(H5P.create(
            H5P.LINK_CREATE));

        SafeLinkHandle linkHandle = new(listHandleId);

        try
        {
            H5Helper.ThrowOnError(H5P.set_char_encoding(
                listHandleId, H5T.cset_t.UTF8));

            using SafeByteBuffer name8 = SafeByteBuffer.ForUTF8String(name);

            long dataSetId = H5Helper.ThrowOnError(H5D.create(locationHandle.FileOrGroupId,
                name8.Buffer,
                dataTypeHandle.Id,
                dataSpaceHandle.Id,
                listHandleId,
                H5P.DEFAULT,
                H5P.DEFAULT));

            return new(dataSetId, linkHandle);
        }
        catch
        {
            linkHandle.Dispose();

            throw;
        }
    }

    /// <summary>
    /// One-dimensional space of exactly one element, used by ScalarDataSetWriter; it differs from
    /// NewScalarDataSpace, whose rank is zero.
    /// </summary>
    public static SafeDataSpaceHandle NewDataSpace()
    {
        unsafe
        {
            return new(H5Helper.ThrowOnError(H5S.create_simple(1, [1], [1])));
        }
    }

    /// <summary>
    /// Rank-zero scalar data space with no dimensions.
    /// </summary>
    public static SafeDataSpaceHandle NewScalarDataSpace()
    {
        unsafe
        {
            return new(H5Helper.ThrowOnError(H5S.create(H5S.class_t.SCALAR)));
        }
    }

    /// <summary>
    /// Copies the given type so the returned handle owns a separate type id and can close it
    /// without affecting the source type.
    /// </summary>
    public static SafeDataTypeHandle NewType(long type)
    {
        return new(H5Helper.ThrowOnError(H5T.copy(type)));
    }

    /// <summary>
    /// Opens an existing attribute by its managed-string name, with default access properties.
    /// </summary>
    public static SafeAttributeHandle OpenAttribute(
        string name,
        SafeDataSetHandle dataSetHandle)
    {
        return new(H5Helper.ThrowOnError(H5A.open(dataSetHandle.Id, name, H5P.DEFAULT)));
    }

    /// <summary>
    /// Uses locationHandle.Id, which for this handle type is the same value as FileOrGroupId.
    /// </summary>
    public static SafeAttributeHandle OpenAttribute(
        string name,
        SafeLocationHandle locationHandle)
    {
        return new(H5Helper.ThrowOnError(H5A.open(locationHandle.Id, name, H5P.DEFAULT)));
    }

    /// <summary>
    /// H5D.open fails for a name that does not exist, and that failing result is passed to
    /// H5Helper.ThrowOnError.
    /// </summary>
    public static SafeDataSetHandle OpenDataSet(string name,
        SafeLocationHandle locationHandle)
    {
        return new(H5Helper.ThrowOnError(H5D.open(locationHandle.FileOrGroupId, name, H5P.DEFAULT)));
    }

    /// <summary>
    /// Opens the data set when a link of that name exists, otherwise creates it with default
    /// creation properties; the space and type arguments are used only on creation.
    /// </summary>
    public static SafeDataSetHandle OpenOrCreateDataSet(
        string name,
        SafeLocationHandle locationHandle,
        SafeDataSpaceHandle dataSpaceHandle,
        SafeDataTypeHandle dataTypeHandle)
    {
        return
            DataSetExists(name, locationHandle)
                ? OpenDataSet(name, locationHandle)
                : NewDataSet(name, locationHandle, dataSpaceHandle, dataTypeHandle);
    }

    /// <summary>
    /// Returns a Lazy, so neither the parent handle nor the group is touched until Value is read.
    /// Leading and trailing slashes are trimmed, and under a file handle one slash is prepended.
    /// The path is expanded into every prefix; for example, 'a/b/c' under a file gives '/a', '/a/b'
    /// and '/a/b/c'. If every prefix exists the full path is opened; otherwise the missing levels
    /// are created.
    /// </summary>
    public static Lazy<SafeLocationHandle> OpenOrCreateGroup(
        Lazy<SafeLocationHandle> locationHandle,
        string groupName)
    {
        return new(() =>
        {
            // Reading Value here forces the parent's own lazy initialisation first.
            SafeLocationHandle handle = locationHandle.Value;
            // Reassigns the captured groupName, so the local functions below see the trimmed and
            // possibly slash-prefixed value once this lambda has run.
            groupName = groupName.Trim([
                '/'
            ]);

            if (handle.IsFileHandle)
            {
                groupName = $"/{groupName}";
            }

            List<string> pathHeirarchy = new();
            string currentPath = null;
            foreach (string pathPart in groupName.Split(
                    ['/'], StringSplitOptions.RemoveEmptyEntries))
            {
                if (currentPath is null)
                {
                    // Only the first prefix takes the leading slash; later parts are appended
                    // after it, so the absolute form carries through every prefix.
                    currentPath = groupName.CaseInsensitiveStartsWith("/")
                        ? $"/{pathPart}"
                        : pathPart;
                }
                else
                {
                    currentPath += $"/{pathPart}";
                }

                pathHeirarchy.Add(currentPath);
            }

            (SafeLinkHandle linkHandle, long groupHandle) =
                ExistsInHeirarchy(handle, pathHeirarchy)
                    ? OpenExistingGroup(groupName, handle)
                    : CreateNewGroup(pathHeirarchy);

            return SafeLocationHandle.ForGroup(groupHandle, linkHandle, groupName);
        });

        // Stops at the first missing prefix, so '/a/b' is never checked once '/a' is absent.
        bool ExistsInHeirarchy(SafeLocationHandle handle, List<string> pathHeirarchy)
        {
            foreach (string path in pathHeirarchy)
            {
                if (!CheckPartExists(handle, path))
                {
                    return false;
                }
            }

            return true;
        }

        (SafeLinkHandle linkHandle, long groupHandle) OpenExistingGroup(
            string groupName,
            SafeLocationHandle handle)
        {
            using SafeByteBuffer name8 = SafeByteBuffer.ForUTF8String(groupName);
            // An opened group was made with no link-creation list, so null is returned for
            // linkHandle; SafeLocationHandle tolerates a null link handle on disposal.
            long groupHandle = H5Helper.ThrowOnError(H5G.open(handle.Id,
                name8.Buffer,
                H5P.DEFAULT));

            return (null, groupHandle);
        }

        (SafeLinkHandle linkHandle, long groupHandle) CreateNewGroup(
            List<string> pathHeirarchy)
        {
            int count = pathHeirarchy.Count;
            // A single-level path is created directly under the parent, using groupName as
            // reassigned by the lambda.
            if (count == 1)
            {
                return CreateGroup(groupName, locationHandle.Value);
            }

            // Every prefix except the last is an intermediate that may need creating first; for
            // '/a', '/a/b', '/a/b/c' these are '/a' and '/a/b'.
            string[] otherParts = pathHeirarchy.Take(count - 1).ToArray();
            SafeLocationHandle tempHandle = locationHandle.Value;

            foreach (string groupPath in otherParts)
            {
                // Intermediates created here are closed at once together with their link lists;
                // only the final group's ids are returned.
                if (!CheckPartExists(tempHandle, groupPath))
                {
                    (SafeLinkHandle linkHandle, long groupHandle) =
                        CreateGroup(groupPath, tempHandle);

                    linkHandle.Dispose();
                    H5Helper.ThrowOnError(H5G.close(groupHandle));
                }
            }

            // The final level is created by its full prefix path, relative to tempHandle.
            return CreateGroup(pathHeirarchy[count - 1], tempHandle);
        }

        // Existence checks pass the prefix as a UTF-8 buffer, the same encoding CreateGroup uses
        // for names.
        bool CheckPartExists(SafeLocationHandle handle, string name)
        {
            using SafeByteBuffer name8 = SafeByteBuffer.ForUTF8String(name);

            return H5Helper.AsBoolean(H5L.exists(
                handle.FileOrGroupId,
                name8.Buffer,
                H5P.DEFAULT));
        }

        (SafeLinkHandle linkHandle, long groupHandle) CreateGroup(
            string groupName,
            SafeLocationHandle tempHandle)
        {
            // Builds a link-creation list with UTF-8 encoding; as in NewDataSet, the list is
            // returned with the group id, or disposed if creation fails.
            long listHandleId = H5Helper.ThrowOnError(H5P.create(
                H5P.LINK_CREATE));

            SafeLinkHandle linkHandle = new(listHandleId);

            try
            {
                H5Helper.ThrowOnError(H5P.set_char_encoding(
                    listHandleId,
                    H5T.cset_t.UTF8));

                using SafeByteBuffer name8 = SafeByteBuffer.ForUTF8String(groupName);

                long groupHandle1 = H5Helper.ThrowOnError(H5G.create(tempHandle.Id,
                    name8.Buffer,
                    listHandleId, H5P.DEFAULT,
                    H5P.DEFAULT));

                return (linkHandle, groupHandle1);
            }
            catch
            {
                linkHandle.Dispose();

                throw;
            }
        }
    }
}
