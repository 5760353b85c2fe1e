// Stand-in for HDF.PInvoke's H5A (attributes) over Debian's libhdf5.
using System;
using System.Runtime.InteropServices;

namespace HDF.PInvoke
{
    public static class H5A
    {
        [DllImport(Constants.DLLFileName, EntryPoint = "H5Acreate2")]
        public static extern long create(long loc_id, byte[] attr_name, long type_id, long space_id, long acpl_id, long aapl_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Aopen")]
        public static extern long open(long obj_id, string attr_name, long aapl_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Aexists_by_name")]
        public static extern int exists_by_name(long loc_id, string obj_name, string attr_name, long lapl_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Aread")]
        public static extern int read(long attr_id, long type_id, IntPtr buf);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Awrite")]
        public static extern int write(long attr_id, long type_id, IntPtr buf);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Aget_type")]
        public static extern long get_type(long attr_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Aclose")]
        public static extern int close(long attr_id);
    }
}
