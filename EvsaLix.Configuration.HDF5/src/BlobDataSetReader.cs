/*
 * Reads a dataset stored as a single scalar element of a sized type into a byte array. The caller
 * can supply the allocation, which lets the bytes land in pooled memory. Read returns null when
 * the datatype size and the dataset's storage size differ.
 */
using System;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

public sealed class BlobDataSetReader
{
    private readonly SafeLocationHandle _locationHandle;

    public BlobDataSetReader(string dataSetName, SafeLocationHandle locationHandle)
    {
        DataSetName = dataSetName;
        _locationHandle = locationHandle;
    }

    public string DataSetName { get; }

    public byte[]? Read()
    {
        return Read(s => new byte[s]);
    }

    public unsafe byte[]? Read(Func<int, byte[]> allocate)
    {
        using var dataSetHandle = SafeHDF.OpenDataSet(DataSetName, _locationHandle);
        using var dataType = dataSetHandle.GetDataType();
        var dataSize = dataType.GetSize();

        var storageSize = dataSetHandle.GetStorageSize();
        if (dataSize != storageSize)
        {
            return null;
        }

        // The delegate receives the datatype's byte size; HDF5 fills the array from index 0.
        var buffer = allocate((int)dataSize);
        fixed (byte* p = buffer)
        {
            _ = H5Helper.ThrowOnError(H5D.read(dataSetHandle.Id, dataType.Id, memSpaceId: 0, fileSpaceId: 0,
                xferPropListId: 0, new IntPtr(p)));
        }

        return buffer;
    }
}
