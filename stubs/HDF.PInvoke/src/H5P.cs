// Stand-in for HDF.PInvoke's H5P (property lists) over Debian's libhdf5.
using System.Runtime.InteropServices;

namespace HDF.PInvoke
{
    public static class H5P
    {
        public const long DEFAULT = 0;

        public static readonly long ATTRIBUTE_CREATE = Constants.Global("H5P_CLS_ATTRIBUTE_CREATE_ID_g");
        public static readonly long DATASET_CREATE = Constants.Global("H5P_CLS_DATASET_CREATE_ID_g");
        public static readonly long LINK_CREATE = Constants.Global("H5P_CLS_LINK_CREATE_ID_g");

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Pcreate")]
        public static extern long create(long cls_id);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Pclose")]
        public static extern int close(long plist);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Pset_char_encoding")]
        public static extern int set_char_encoding(long plist_id, H5T.cset_t encoding);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Pset_chunk")]
        public static extern int set_chunk(long plist_id, int ndims, ulong[] dims);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Pset_deflate")]
        public static extern int set_deflate(long plist_id, uint level);
    }
}
