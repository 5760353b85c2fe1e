using System;
using HDF.PInvoke;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// Gives the native HDF5 type for a primitive element type, or null when there is none.
/// </summary>
public static class HDFTypeMatcher
{
    public static long? MatchToType(Type type)
    {
        // A bool is stored as one byte, 1 or 0.
        if (type == typeof(bool)) return H5T.NATIVE_HBOOL;
        if (type == typeof(byte)) return H5T.NATIVE_UCHAR;
        if (type == typeof(short)) return H5T.NATIVE_SHORT;
        if (type == typeof(ushort)) return H5T.NATIVE_USHORT;
        if (type == typeof(int)) return H5T.NATIVE_INT;
        if (type == typeof(uint)) return H5T.NATIVE_UINT;
        if (type == typeof(long)) return H5T.NATIVE_LLONG;
        if (type == typeof(ulong)) return H5T.NATIVE_ULLONG;
        if (type == typeof(float)) return H5T.NATIVE_FLOAT;
        if (type == typeof(double)) return H5T.NATIVE_DOUBLE;
        return null;
    }
}
