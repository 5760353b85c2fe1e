using System;
using System.Runtime.InteropServices;

namespace EvsaLix.Configuration.HDF5;

internal static class NativeMethods
{
    /// <summary>
    /// Adds the folder to the DLL search path on Windows; other systems have no such path, and
    /// the library is found by the system loader.
    /// </summary>
    internal static bool SetDllDirectory(string path)
    {
        return Environment.OSVersion.Platform != PlatformID.Win32NT || SetDllDirectoryW(path);
    }

    [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool SetDllDirectoryW(string lpPathName);
}
