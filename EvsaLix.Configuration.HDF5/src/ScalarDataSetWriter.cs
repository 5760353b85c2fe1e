/*
 * Writes a single struct value of type T as a new one-element data set. The constructor maps T to
 * an HDF5 type. Write copies that type, builds a one-element data space, creates the data set with
 * default properties, and copies the value into an unmanaged buffer before writing it. A caller
 * callback can then add string attributes through a writer bound to the open data set.
 */
using System;
using System.Runtime.InteropServices;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

public sealed class ScalarDataSetWriter<T> where T : struct
{
    private readonly long _hdfType;
    private readonly SafeLocationHandle _locationHandle;

    public ScalarDataSetWriter(string dataSetName,
        SafeLocationHandle locationHandle)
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

    /// <summary>
    /// NewDataSet is used rather than OpenOrCreateDataSet, so the data set name must not already
    /// exist under the location.
    /// </summary>
    public void Write(T data, Action<DataSetStringAttributeWriter> attributeWrite = null)
    {
        using SafeDataTypeHandle dataType = SafeHDF.NewType(_hdfType);
        using SafeDataSpaceHandle dataSpace = SafeHDF.NewDataSpace();
        using SafeDataSetHandle dataSet
            = SafeHDF.NewDataSet(DataSetName, _locationHandle, dataSpace, dataType);

        ValueAsPointer(dataType,
            data,
            p => H5Helper.ThrowOnError(H5D.write(dataSet.Id,
                dataType.Id,
                H5S.ALL,
                H5S.ALL,
                H5P.DEFAULT,
                p)));

        // The callback runs while the data set is still open; the using declarations close it
        // after Write returns.
        attributeWrite?.Invoke(new(dataSet));
    }

    private static void ValueAsPointer(
        SafeDataTypeHandle dataType,
        T data,
        Action<IntPtr> pointerAccess)
    {
        IntPtr pointer = IntPtr.Zero;
        try
        {
            pointer = Marshal.AllocHGlobal((int)dataType.GetSize());

            // A bool is stored as one byte, 1 or 0, which is the byte ScalarDataSetReader tests
            // when the stored type matches.
            if (typeof(T) == typeof(bool))
            {
                bool bResult
                    = data is bool boolResult &&
                      boolResult;
                Marshal.WriteByte(pointer,
                    bResult
                        ? (byte)1
                        : (byte)0);
            }
            else
            {
                // Other values are copied with their struct layout into a buffer sized by the HDF5
                // type mapped from T.
                Marshal.StructureToPtr(data,
                    pointer,
                    true);
            }

            pointerAccess(pointer);
        }
        finally
        {
            if (pointer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(pointer);
            }
        }
    }
}
