using System;
using System.Runtime.InteropServices;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// This class will be used to write array data in a dataset
/// </summary>
public sealed class ArrayDataSetWriter<T> where T : struct
{
    /// <summary>
    /// Resolved once in the constructor, so an unsupported T fails at construction rather than on
    /// Write.
    /// </summary>
    private readonly long _hdfType;

    private readonly SafeLocationHandle _locationHandle;

    public ArrayDataSetWriter(string dataSetName, SafeLocationHandle locationHandle)
    {
        DataSetName = dataSetName;
        _locationHandle = locationHandle;

        var type = typeof(T);
        var hdfType = HDFTypeMatcher.MatchToType(type) ??
                      throw new ArgumentException("The specified type was not matched to an HDF type.");

        _hdfType = hdfType;
    }

    public string DataSetName { get; }

    public void Write(T[] data, Action<DataSetStringAttributeWriter>? attributeWrite = null)
    {
        // A fresh type copy is made per write and released when the write ends.
        using var dataType = SafeHDF.NewType(_hdfType);
        if (data.Length == 0)
        {
            // I'm not sure why we can't persist zero-length array data while writing,
            // but it throws an exception with "count = 0", yet a valid result is ultimately written.
            // To get past this, write an "arbitrary" data point instead
            data = new T[1];
        }
        // The dataspace length follows the substituted array, so an empty input is stored as one
        // default element.
        using var dataSpace = SafeHDF.NewArrayDataSpace((ulong)data.Length);
        using var dataSet = SafeHDF.NewDataSet(DataSetName, _locationHandle, dataSpace, dataType);
        using (var pinnedData = new SafePinnedGCHandle(data))
        {
            _ = H5Helper.ThrowOnError(
                H5D.write(dataSet.Id, dataType.Id, memSpaceId: 0, fileSpaceId: 0, xferPropListId: 0,
                    pinnedData.Address));
        }
        // Attributes are written after the data while the dataset handle is still open; the writer
        // must not be kept past this call.
        attributeWrite?.Invoke(new DataSetStringAttributeWriter(dataSet));
    }
}
