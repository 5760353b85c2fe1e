/*
 * Wraps one open group handle and hands out child groups and data sets that reuse or derive from
 * it. Open and SubGroups get a subgroup handle from SafeHDF.OpenOrCreateGroup and dispose it once
 * the callback returns or enumeration moves on, so an HDFGroup is valid only inside that window.
 * Child listing walks the group's links by index in name order, opening each object to learn
 * whether it is a data set or a group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// A group that is open while the callback that received it runs; its subgroups are open one at a
/// time while they are enumerated.
/// </summary>
public sealed class HDFGroup
{
    private readonly SafeLocationHandle _handle;

    private HDFGroup(SafeLocationHandle handle, string path)
    {
        _handle = handle;
        Path = path;
    }

    public string Path { get; }

    /// <summary>
    /// LastIndexOf gives -1 when there is no slash, so a top-level path such as "Settings" is its
    /// own name, while "Settings/Audio" gives "Audio".
    /// </summary>
    public string Name => Path.Substring(Path.LastIndexOf('/') + 1);

    /// <summary>
    /// Lazy: each data set shares this group's handle, so enumerate it only while the group is
    /// still open.
    /// </summary>
    public IEnumerable<HDFDataSet> DataSets =>
        ChildNames(H5I.type_t.DATASET).Select(name => new HDFDataSet(name, _handle, $"{Path}/{name}"));

    public IEnumerable<HDFGroup> SubGroups
    {
        get
        {
            foreach (string name in ChildNames(H5I.type_t.GROUP))
            {
                using SafeLocationHandle handle = SafeHDF.OpenOrCreateGroup(new(() => _handle), name).Value;
                // The using handle is disposed when the caller asks for the next item or stops
                // enumerating, so each yielded group must not be kept past that point.
                yield return new HDFGroup(handle, $"{Path}/{name}");
            }
        }
    }

    /// <summary>
    /// Counts every link of the group, data sets and subgroups alike.
    /// </summary>
    public ulong GetNumberOfObjects()
    {
        H5G.info_t info = new();
        H5Helper.ThrowOnError(H5G.get_info(_handle.Id, ref info));
        return info.nlinks;
    }

    public void OpenSubGroup(string name, Action<HDFGroup> action)
    {
        // The path is built from this group's path, so nested groups carry their full
        // slash-separated path.
        Open<object>(_handle, name, $"{Path}/{name}", group =>
        {
            action(group);
            return null;
        });
    }

    /// <summary>
    /// Writes the attributes on the new group before its content.
    /// </summary>
    public void CreateSubGroup(string name, Action<HDFGroup> action, Action<GroupStringAttributeWriter> attributeWrite)
    {
        OpenSubGroup(name, group =>
        {
            // The writer gets the new group's own handle, so the attributes land on the subgroup,
            // not on this group.
            attributeWrite(new GroupStringAttributeWriter(group._handle));
            action(group);
        });
    }

    public T OpenDataSet<T>(string name, Func<HDFDataSet, T> func)
    {
        return func(new HDFDataSet(name, _handle, $"{Path}/{name}"));
    }

    /// <summary>
    /// Null when the group has no attribute of that name.
    /// </summary>
    internal string ReadAttribute(string name)
    {
        // "." names this group itself, so the check looks at the group's own attributes.
        return H5Helper.AsBoolean(H5A.exists_by_name(_handle.Id, ".", name, H5P.DEFAULT))
            ? new GroupStringAttributeReader(_handle).Read(name)
            : null;
    }

    internal static T Open<T>(SafeLocationHandle parent, string name, string path, Func<HDFGroup, T> func)
    {
        using SafeLocationHandle handle = SafeHDF.OpenOrCreateGroup(new(() => parent), name).Value;
        // The handle is disposed as soon as func returns; any HDFGroup kept from inside func is
        // then unusable.
        return func(new HDFGroup(handle, path));
    }

    private IEnumerable<string> ChildNames(H5I.type_t type)
    {
        ulong count = GetNumberOfObjects();
        for (ulong i = 0; i < count; i++)
        {
            // With a null buffer the call returns only the name's length in bytes, without the
            // terminating zero.
            long length = H5Helper.ThrowOnError(H5L.get_name_by_idx(_handle.Id, ".", H5.index_t.NAME,
                H5.iter_order_t.INC, i, null, IntPtr.Zero, H5P.DEFAULT));
            // One extra byte for the terminating zero the second call writes; only the first
            // length bytes are decoded.
            byte[] name = new byte[length + 1];
            H5Helper.ThrowOnError(H5L.get_name_by_idx(_handle.Id, ".", H5.index_t.NAME,
                H5.iter_order_t.INC, i, name, new IntPtr(name.Length), H5P.DEFAULT));

            // Opened only to read its type, then closed straight away; a failing open throws and
            // ends the enumeration.
            long objectId = H5Helper.ThrowOnError(H5O.open(_handle.Id, name, H5P.DEFAULT));
            H5I.type_t objectType = H5I.get_type(objectId);
            H5O.close(objectId);

            if (objectType == type)
            {
                yield return Encoding.UTF8.GetString(name, 0, (int)length);
            }
        }
    }
}
