/*
 * Reads a whole data set into memory of unmanaged element type T. Each read opens the data set,
 * takes its stored type and data space, and computes the byte count as element count times stored
 * type size. The typed reads compare that count with the managed size of T and return an empty
 * Memory on a mismatch instead of reading. ReadBytes skips that check and returns the raw bytes.
 * Every read uses the stored type as the memory type, so the data arrive in file layout.
 */
using System;
using System.Runtime.InteropServices;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

public sealed class SpanDataSetReader<T> where T : unmanaged
{
    private readonly SafeLocationHandle _locationHandle;

    public SpanDataSetReader(string dataSetName,
        SafeLocationHandle locationHandle)
    {
        DataSetName = dataSetName;
        _locationHandle = locationHandle;
    }

    public string DataSetName { get; }

    public Memory<T> Read()
    {
        using SafeDataSetHandle dataSet
            = SafeHDF.OpenDataSet(DataSetName, _locationHandle);

        using SafeDataTypeHandle dataType = dataSet.GetDataType();
        using SafeDataSpaceHandle dataSpace = dataSet.GetDataSpace();

        Type type = typeof(T);
        // npoints counts the elements across every dimension; requiredSize is the number of bytes
        // the native read will fill.
        int npoints = (int)H5S.get_simple_extent_npoints(dataSpace.Id);
        ulong requiredSize = dataType.GetSize() * (ulong)npoints;
        // The array is created before the size check, and GetTypedArray throws for element types
        // outside its list.
        object arr = GetTypedArray(type, npoints);
        // Marshal.SizeOf gives marshalled sizes, for example 4 for bool, which is why bool is
        // recomputed below.
        int size = Marshal.SizeOf(type) * npoints;

        //in the case of bools, hsd files save them as short, so we need to confirm
        //We can still read it as a short, but can't transform it afterward
        if (type == typeof(bool))
        {
            // Bool expects one byte per element, so a 10-element set passes only if its stored
            // type is 1 byte wide.
            size = npoints;
        }

        // For example, 100 ints need 400 bytes; a stored 8-byte type gives 800, and the method
        // returns default, an empty Memory.
        if (size != (int)requiredSize)
        {
            return default;
        }

        using SafePinnedGCHandle pinned = new(arr);
        // The array stays pinned for the native read, which fills exactly requiredSize bytes once
        // the check has passed.
        H5Helper.ThrowOnError(H5D.read(dataSet.Id,
            dataType.Id,
            H5S.ALL,
            H5S.ALL,
            H5P.DEFAULT,
            pinned.Address));

        return (T[])arr;
    }

    public Memory<T> Read(Func<int, Memory<T>> allocate)
    {
        using SafeDataSetHandle dataSet
            = SafeHDF.OpenDataSet(DataSetName, _locationHandle);

        using SafeDataTypeHandle dataType = dataSet.GetDataType();
        using SafeDataSpaceHandle dataSpace = dataSet.GetDataSpace();

        Type type = typeof(T);
        int npoints = (int)H5S.get_simple_extent_npoints(dataSpace.Id);
        ulong requiredSize = dataType.GetSize() * (ulong)npoints;
        int size = Marshal.SizeOf(type) * npoints;

        //in the case of bools, hsd files save them as short, so we need to confirm
        //We can still read it as a short, but can't transform it afterward
        if (type == typeof(bool))
        {
            size = npoints;
        }

        if (size != (int)requiredSize)
        {
            return default;
        }

        // The allocator receives the element count, and the returned memory must hold at least
        // npoints elements because the read writes requiredSize bytes from its first element.
        Memory<T> memory = allocate(npoints);
        unsafe
        {
            // Pinned only while the native read runs.
            fixed (void* bp = &memory.Span.GetPinnableReference())
            {
                H5Helper.ThrowOnError(H5D.read(dataSet.Id,
                    dataType.Id,
                    H5S.ALL,
                    H5S.ALL,
                    H5P.DEFAULT,
                    new(bp)));
            }
        }

        return memory;
    }

    /// <summary>
    /// Requests requiredSize bytes from the allocator and reads the raw stored bytes with no type
    /// check. For example, 100 elements of an 8-byte type request 800 bytes.
    /// </summary>
    public unsafe Memory<byte> ReadBytes(Func<int, Memory<byte>> allocate)
    {
        using SafeDataSetHandle dataSet
            = SafeHDF.OpenDataSet(DataSetName, _locationHandle);

        using SafeDataTypeHandle dataType = dataSet.GetDataType();
        using SafeDataSpaceHandle dataSpace = dataSet.GetDataSpace();

        int npoints = (int)H5S.get_simple_extent_npoints(dataSpace.Id);
        ulong requiredSize = dataType.GetSize() * (ulong)npoints;

        Memory<byte> memory = allocate((int)requiredSize);

        fixed (void* bp = &memory.Span.GetPinnableReference())
        {
            H5Helper.ThrowOnError(H5D.read(dataSet.Id,
                dataType.Id,
                H5S.ALL,
                H5S.ALL,
                H5P.DEFAULT,
                new(bp)));
        }

        return memory;
    }

    /// <summary>
    /// Creates a typed array for the listed primitive types, returned as object so Read can pin it;
    /// any other T, such as char or sbyte, throws ArgumentException.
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
