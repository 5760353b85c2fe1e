// Stand-in for HDF.PInvoke's Constants: the native library is Debian's serial libhdf5 (1.10), whose
// predefined ids (H5T_NATIVE_INT_g, H5P_CLS_..._g) are variables read after H5open().
using System;
using System.Runtime.InteropServices;

namespace HDF.PInvoke
{
    public static class Constants
    {
        public const string DLLFileName = "libhdf5_serial.so.103";

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string fileName, int flags);

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlsym(IntPtr handle, string symbol);

        private static readonly IntPtr Library = dlopen(DLLFileName, 2);

        internal static long Global(string name)
        {
            H5.open();
            return Marshal.ReadInt64(dlsym(Library, name));
        }
    }
}
