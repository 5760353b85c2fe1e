// Stand-in for HDF.PInvoke's H5F (files) over Debian's libhdf5.
using System.Runtime.InteropServices;

namespace HDF.PInvoke
{
    public static class H5F
    {
        public const uint ACC_RDONLY = 0;
        public const uint ACC_RDWR = 1;
        public const uint ACC_TRUNC = 2;

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Fcreate")]
        public static extern long create(string filename, uint flags, long create_plist, long access_plist);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Fopen")]
        public static extern long open(string filename, uint flags, long plist);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Fclose")]
        public static extern int close(long file_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Fis_hdf5")]
        public static extern int is_hdf5(string filename);
    }
}
