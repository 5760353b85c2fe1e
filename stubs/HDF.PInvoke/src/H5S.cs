// Stand-in for HDF.PInvoke's H5S (data spaces) over Debian's libhdf5.
using System.Runtime.InteropServices;

namespace HDF.PInvoke
{
    public static class H5S
    {
        public const long ALL = 0;

        public enum class_t { SCALAR = 0 }

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Screate")]
        public static extern long create(class_t type);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Screate_simple")]
        public static extern long create_simple(int rank, ulong[] dims, ulong[] maxdims);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Sget_simple_extent_npoints")]
        public static extern long get_simple_extent_npoints(long space_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Sclose")]
        public static extern int close(long space_id);
    }
}
