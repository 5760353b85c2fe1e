/*
 * Exposes the kernel32 RtlMoveMemory export as CopyMemory, copying count bytes from src to dest.
 */
using System;
using System.Runtime.InteropServices;

namespace EvsaLix.UI
{
    internal static class UnsafeNativeMethods
    {
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        internal static extern void CopyMemory(IntPtr dest, IntPtr src, uint count);
    }
}
