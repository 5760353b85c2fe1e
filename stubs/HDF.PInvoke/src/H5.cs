// Stand-in for HDF.PInvoke's H5 (library and iteration enums) over Debian's libhdf5.
using System.Runtime.InteropServices;

namespace HDF.PInvoke
{
    public static class H5
    {
        public enum index_t { NAME = 0 }

        public enum iter_order_t { INC = 0 }

        [DllImport(Constants.DLLFileName, EntryPoint = "H5open")]
        public static extern int open();
    }
}
