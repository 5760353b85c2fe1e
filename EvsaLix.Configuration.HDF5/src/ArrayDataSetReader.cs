/*
 * Reads an entire HDF5 dataset into a managed array of T, for one of ten supported element types.
 * Read opens the named dataset under the stored location handle and counts its elements from the
 * dataspace. It then checks that the file's element size times that count equals the byte size the
 * managed array will occupy, and returns null if the two differ. Otherwise it pins a freshly
 * allocated array and has HDF5 fill it in one call.
 */
using System;
using System.Runtime.InteropServices;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

public sealed class ArrayDataSetReader<T> where T : struct
{
    private readonly SafeLocationHandle _locationHandle;

    public ArrayDataSetReader(string dataSetName, SafeLocationHandle locationHandle)
    {
        DataSetName = dataSetName;
        _locationHandle = locationHandle;
    }

    public string DataSetName { get; }

    public T[]? Read()
    {
        using var dataSetHandle = SafeHDF.OpenDataSet(DataSetName, _locationHandle);
        using var dataType = dataSetHandle.GetDataType();
        using var spaceHandle = dataSetHandle.GetDataSpace();

        var elementType = typeof(T);
        // Counts points across all dimensions, so a 2x3 dataset yields 6.
        var elementsCount = (int)H5S.get_simple_extent_npoints(spaceHandle.Id);

        // Uses the stored element size, e.g. 4-byte integers times 6 elements gives 24 bytes.
        var dataSetSize = dataType.GetSize() * (ulong)elementsCount;

        var typedArray = GetTypedArray(elementType, elementsCount);
        var targetSize = Marshal.SizeOf(elementType) * elementsCount;

        // Marshal.SizeOf reports 4 bytes for bool, because it marshals as a 4-byte BOOL, while a
        // managed bool occupies 1 byte per element; so 6 bools must match a 6-byte dataset.
        if (elementType == typeof(bool))
        {
            // This is yet another really interesting corner case, given the
            // length of written "bool" attributes
            targetSize = elementsCount;
        }

        // Verify that we read the entire buffer.
        if (targetSize != (long)dataSetSize)
        {
            // Returns null rather than throwing, e.g. 6 stored 8-byte values requested as int give
            // 24 against 48.
            return default;
        }

        using var pinnedArray = new SafePinnedGCHandle(typedArray);
        // The file datatype doubles as the memory type, so HDF5 copies bytes unconverted; the size
        // check above is what keeps them from overrunning the array. Zero ids select the whole
        // dataspace.
        _ = H5Helper.ThrowOnError(
            H5D.read(dataSetHandle.Id, dataType.Id, memSpaceId: 0, fileSpaceId: 0, xferPropListId: 0,
                pinnedArray.Address));

        return (T[])typedArray;
    }

    /// <summary>
    /// Any other struct type throws ArgumentException, after the dataset has already been opened.
    /// </summary>
    private static object GetTypedArray(Type type, int count)
    {
        if (type == typeof(short))
        {
            return new short[count];
        }

        if (type == typeof(ushort))
        {
            return new ushort[count];
        }

        if (type == typeof(int))
        {
            return new int[count];
        }

        if (type == typeof(uint))
        {
            return new uint[count];
        }

        if (type == typeof(long))
        {
            return new long[count];
        }

        if (type == typeof(ulong))
        {
            return new ulong[count];
        }

        if (type == typeof(bool))
        {
            return new bool[count];
        }

        if (type == typeof(double))
        {
            return new double[count];
        }

        if (type == typeof(float))
        {
            return new float[count];
        }

        if (type == typeof(byte))
        {
            return new byte[count];
        }

        throw new ArgumentException("The type is not supported", nameof(type));
    }
}
