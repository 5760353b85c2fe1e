// Stand-in for HDF.PInvoke's H5I (identifiers), H5L (links) and H5O (objects) over Debian's libhdf5.
using System.Runtime.InteropServices;

namespace HDF.PInvoke
{
    public static class H5I
    {
        /// <summary>
        /// Other kinds of id, such as files or attributes, come back from get_type as unnamed
        /// values; HDF.PInvoke names them all.
        /// </summary>
        public enum type_t { GROUP = 2, DATASET = 5 }

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Iget_type")]
        public static extern type_t get_type(long id);
    }

    public static class H5L
    {
        [DllImport(Constants.DLLFileName, EntryPoint = "H5Lexists")]
        public static extern int exists(long loc_id, string name, long lapl_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Lexists")]
        public static extern int exists(long loc_id, byte[] name, long lapl_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Lget_name_by_idx")]
        public static extern long get_name_by_idx(long loc_id, string group_name, H5.index_t idx_type, H5.iter_order_t order, ulong n, byte[] name, System.IntPtr size, long lapl_id);
    }

    public static class H5O
    {
        [DllImport(Constants.DLLFileName, EntryPoint = "H5Oopen")]
        public static extern long open(long loc_id, byte[] name, long lapl_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Oclose")]
        public static extern int close(long object_id);
    }
}
