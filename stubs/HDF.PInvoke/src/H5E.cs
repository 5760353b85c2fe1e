// Stand-in for HDF.PInvoke's H5E (error stack) over Debian's libhdf5. error_t keeps the native
// string pointers, so the struct is passed to the walk callback as is.
using System;
using System.Runtime.InteropServices;

namespace HDF.PInvoke
{
    public static class H5E
    {
        public enum direction_t { H5E_WALK_UPWARD = 0 }

        [StructLayout(LayoutKind.Sequential)]
        public struct error_t
        {
            public long cls_id;
            public long maj_num;
            public long min_num;
            public uint line;
            private IntPtr _func_name;
            private IntPtr _file_name;
            private IntPtr _desc;

            public string func_name => Marshal.PtrToStringAnsi(_func_name);

            public string file_name => Marshal.PtrToStringAnsi(_file_name);

            public string desc => Marshal.PtrToStringAnsi(_desc);
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int walk_t(uint n, ref error_t err_desc, IntPtr client_data);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Ewalk2")]
        public static extern int walk(long estack_id, direction_t direction, walk_t func, IntPtr client_data);

        [DllImport(Constants.DLLFileName, EntryPoint = "H5Eclear2")]
        public static extern int clear(long estack_id);
    }
}
