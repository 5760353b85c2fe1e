/*
 * Writes a span of unmanaged T as a new one-dimensional data set whose extent equals the span
 * length, with chunking and deflate compression for large spans.
 */
using System;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

public sealed class SpanDataSetWriter<T> where T : unmanaged
{
    /// <summary>
    /// Chunk length in elements along the single dimension.
    /// </summary>
    private const ulong IDEAL_CHUNK_SIZE = 4096L;
    /// <summary>
    /// Spans of at least this many elements are chunked and deflated at DEFLATE_LEVEL; shorter
    /// spans keep the default layout.
    /// </summary>
    private const ulong MIN_LENGTH_FOR_CHUNKING = 16384L;
    private const uint DEFLATE_LEVEL = 5;

    private readonly long _hdfType;
    private readonly SafeLocationHandle _locationHandle;

    public SpanDataSetWriter(string dataSetName, SafeLocationHandle locationHandle)
    {
        DataSetName = dataSetName;
        _locationHandle = locationHandle;

        Type type = typeof(T);
        long? nHdfType = HDFTypeMatcher.MatchToType(type);
        if (nHdfType is null)
        {
            throw new ArgumentException("The specified type was not matched to an HDF type.");
        }

        _hdfType = nHdfType.GetValueOrDefault();
    }

    public string DataSetName { get; }

    public void Write(ReadOnlySpan<T> data, Action<DataSetStringAttributeWriter> attributeWrite = null)
    {
        using SafeDataTypeHandle dataType = SafeHDF.NewType(_hdfType);

        if (data.Length == 0)
        {
            // An empty span is replaced by one default element, so the written data set has length
            // 1 rather than 0.
            data = new T[1];
        }

        using SafeDataSpaceHandle dataSpace = SafeHDF.NewArrayDataSpace((ulong)data.Length);

        using SafePropertyListHandle propertyListHandle = new(
            H5Helper.ThrowOnError(H5P.create(H5P.DATASET_CREATE)));

        // For example, 20000 elements give five 4096-element chunks, the last one only partly
        // filled.
        if ((uint)data.Length >= MIN_LENGTH_FOR_CHUNKING)
        {
            H5Helper.ThrowOnError(H5P.set_chunk(propertyListHandle.Id, 1, [IDEAL_CHUNK_SIZE]));
            H5Helper.ThrowOnError(H5P.set_deflate(propertyListHandle.Id, DEFLATE_LEVEL));
        }

        using SafeDataSetHandle dataSet
            = SafeHDF.NewDataSet(DataSetName, _locationHandle, dataSpace, dataType, propertyListHandle);

        unsafe
        {
            fixed (void* d = &data.GetPinnableReference())
            {
                H5Helper.ThrowOnError(H5D.write(dataSet.Id,
                    dataType.Id,
                    H5S.ALL,
                    H5S.ALL,
                    H5P.DEFAULT,
                    new(d)));
            }
        }

        // Attributes are written while the data set is still open, before the using declarations
        // close it.
        attributeWrite?.Invoke(new(dataSet));
    }
}
