/*
 * Reads a single value of struct type T from a named data set. The constructor maps T to an HDF5
 * type through HDFTypeMatcher and rejects types it cannot map. Read opens the data set and reads
 * its whole content into an unmanaged buffer sized from the stored type. ReadValueFromNative then
 * converts the bytes to T, with special cases for bool and ulong when the stored type differs from
 * the one mapped from T.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

public sealed class ScalarDataSetReader<T> where T : struct
{
    private readonly long _hdfType;
    private readonly SafeLocationHandle _locationHandle;

    public ScalarDataSetReader(string dataSetName,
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
    /// The stored type is also used as the memory type, so the bytes arrive in their file layout
    /// and any conversion happens in ReadValueFromNative.
    /// </summary>
    public T Read()
    {
        using SafeDataSetHandle dataSet = SafeHDF.OpenDataSet(DataSetName, _locationHandle);
        using SafeDataTypeHandle dataType = dataSet.GetDataType();

        return ReadValueFromNative(dataType,
            p => H5Helper.ThrowOnError(H5D.read(dataSet.Id,
                dataType.Id,
                H5S.ALL,
                H5S.ALL,
                H5P.DEFAULT,
                p)));
    }

    private T ReadValueFromNative(
        SafeDataTypeHandle dataType,
        Action<IntPtr> pointerAccess)
    {
        IntPtr pointer = IntPtr.Zero;
        try
        {
            // matches compares the stored type with the type mapped from T; most mismatches end in
            // default(T) rather than an exception.
            bool matches = dataType.Matches(_hdfType);
            int size = (int)dataType.GetSize();
            pointer = Marshal.AllocHGlobal((int)dataType.GetSize());

            pointerAccess(pointer);

            if (typeof(T) == typeof(bool))
            {
                // Marshal.SizeOf<bool>() is 4, so this branch handles a 4-byte stored value. Only
                // the low byte decides the result; for example, 0x00000100 yields false.
                if (!matches && size == Marshal.SizeOf<bool>())
                {
                    if (size == 4)
                    {
                        int resultEnum = Marshal.PtrToStructure<int>(pointer);
                        return (bool)((resultEnum & 0xff) != 0) switch
                        {
                            T result => result,
                            _ => default
                        };
                    }

                    return Marshal.PtrToStructure<T>(pointer);
                }

                // A matching bool type is read as a single byte, and only the value 1 counts as
                // true; a stored 2 yields false.
                if (matches)
                {
                    byte resultbyte = Marshal.ReadByte(pointer);
                    return ((bool)(resultbyte == 1)) switch
                    {
                        T result => result,
                        _ => default
                    };
                }
            }

            // A 4-byte stored value requested as ulong is widened from uint; for example,
            // 0xFFFFFFFF becomes 4294967295.
            if (!matches &&
                typeof(T) == typeof(ulong) &&
                size == 4)
            {
                uint result = Marshal.PtrToStructure<uint>(pointer);
                return (T)Convert.ChangeType(result,
                    typeof(T),
                    CultureInfo.CurrentCulture);
            }

            return !matches
                ? default
                : Marshal.PtrToStructure<T>(pointer);
        }
        finally
        {
            // Freed in the finally block, so the buffer is released even when the read or a
            // conversion throws.
            if (pointer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(pointer);
            }
        }
    }
}
