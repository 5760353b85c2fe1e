// Stand-in for HDF.PInvoke's H5G (groups) over Debian's libhdf5.
using System.Runtime.InteropServices;

namespace HDF.PInvoke
{
    public static class H5G
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct info_t
        {
            public int storage_type;
            public ulong nlinks;
            public long max_corder;
            public byte mounted;
        }

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Gcreate2")]
        public static extern long create(long loc_id, byte[] name, long lcpl_id, long gcpl_id, long gapl_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Gopen2")]
        public static extern long open(long loc_id, byte[] name, long gapl_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Gget_info")]
        public static extern int get_info(long loc_id, ref info_t ginfo);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Gclose")]
        public static extern int close(long group_id);
    }
}
