// Stand-in for HDF.PInvoke's H5D (data sets) over Debian's libhdf5.
using System;
using System.Runtime.InteropServices;

namespace HDF.PInvoke
{
    public static class H5D
    {
        [DllImport(Constants.DLLFileName, EntryPoint = "H5Dcreate2")]
        public static extern long create(long loc_id, byte[] name, long type_id, long space_id, long lcpl_id, long dcpl_id, long dapl_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Dopen2")]
        public static extern long open(long loc_id, string name, long dapl_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Dread")]
        public static extern int read(long dset_id, long mem_type_id, long memSpaceId, long fileSpaceId, long xferPropListId, IntPtr buf);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Dwrite")]
        public static extern int write(long dset_id, long mem_type_id, long memSpaceId, long fileSpaceId, long xferPropListId, IntPtr buf);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Dget_type")]
        public static extern long get_type(long dset_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Dget_space")]
        public static extern long get_space(long dset_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Dget_storage_size")]
        public static extern ulong get_storage_size(long dset_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Dclose")]
        public static extern int close(long dset_id);
    }
}
