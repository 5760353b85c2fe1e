using System;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// Writes a byte array as one scalar opaque value sized to the data length.
/// </summary>
public sealed class BlobDataSetWriter
{
    private readonly SafeLocationHandle _locationHandle;

    public BlobDataSetWriter(string dataSetName, SafeLocationHandle locationHandle)
    {
        DataSetName = dataSetName;
        _locationHandle = locationHandle;
    }

    public string DataSetName { get; }

    public unsafe void Write(byte[] data, Action<DataSetStringAttributeWriter>? attributeWrite = null)
    {
        using var dataType = SafeHDF.NewType(H5T.NATIVE_OPAQUE);
        if (data.Length == 0)
        {
            // I'm not sure why we can't persist zero-length data while writing,
            // but it throws an exception with "count = 0", yet a valid result is ultimately written.
            // To get past this, write an "arbitrary" data point instead
            data = new byte[1];
        }
        // The opaque type size carries the blob length, so the scalar dataspace holds the whole
        // array as one element.
        dataType.SetSize((ulong)data.Length);
        using var dataSpace = SafeHDF.NewDataSpace();
        // An empty input arrives here as a single zero byte, so a reader gets back one byte, not
        // zero.
        using var dataSet = SafeHDF.NewDataSet(DataSetName, _locationHandle, dataSpace, dataType);
        fixed (byte* d = data)
        {
            _ = H5Helper.ThrowOnError(H5D.write(dataSet.Id, dataType.Id, memSpaceId: 0, fileSpaceId: 0,
                xferPropListId: 0, new IntPtr(d)));
        }
        // Attributes are written while the dataset handle is still open.
        attributeWrite?.Invoke(new DataSetStringAttributeWriter(dataSet));
    }
}
