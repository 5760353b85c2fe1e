// Stand-in for HDF.PInvoke's H5T (data types) over Debian's libhdf5.
using System;
using System.Runtime.InteropServices;

namespace HDF.PInvoke
{
    public static class H5T
    {
        public enum cset_t { ASCII = 0, UTF8 = 1 }

        public enum direction_t { ASCEND = 1 }

        public static readonly long C_S1 = Constants.Global("H5T_C_S1_g");
        public static readonly long NATIVE_OPAQUE = Constants.Global("H5T_NATIVE_OPAQUE_g");
        public static readonly long NATIVE_HBOOL = Constants.Global("H5T_NATIVE_HBOOL_g");
        public static readonly long NATIVE_UCHAR = Constants.Global("H5T_NATIVE_UCHAR_g");
        public static readonly long NATIVE_SHORT = Constants.Global("H5T_NATIVE_SHORT_g");
        public static readonly long NATIVE_USHORT = Constants.Global("H5T_NATIVE_USHORT_g");
        public static readonly long NATIVE_INT = Constants.Global("H5T_NATIVE_INT_g");
        public static readonly long NATIVE_UINT = Constants.Global("H5T_NATIVE_UINT_g");
        public static readonly long NATIVE_LLONG = Constants.Global("H5T_NATIVE_LLONG_g");
        public static readonly long NATIVE_ULLONG = Constants.Global("H5T_NATIVE_ULLONG_g");
        public static readonly long NATIVE_FLOAT = Constants.Global("H5T_NATIVE_FLOAT_g");
        public static readonly long NATIVE_DOUBLE = Constants.Global("H5T_NATIVE_DOUBLE_g");

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Tcopy")]
        public static extern long copy(long type_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Tclose")]
        public static extern int close(long type_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Tequal")]
        public static extern int equal(long type1_id, long type2_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Tget_size")]
        public static extern IntPtr get_size(long type_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Tset_size")]
        public static extern int set_size(long type_id, IntPtr size);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Tget_cset")]
        public static extern cset_t get_cset(long type_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Tset_cset")]
        public static extern int set_cset(long type_id, cset_t cset);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Tget_native_type")]
        public static extern long get_native_type(long type_id, direction_t direction);
    }
}
