/*
 * Declares the three user32 window calls used to bring a process window to the front.
 */
using System.Runtime.InteropServices;

namespace System.Diagnostics;

/// <summary>
/// The user32 window calls that <see cref="ProcessExtensions.BringToFront"/> uses.
/// </summary>
internal static class NativeMethods
{
    internal enum ShowWindowCommands
    {
        /// <summary>
        /// Passed to ShowWindow to restore a minimized window.
        /// </summary>
        SW_RESTORE = 9
    }

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool IsIconic(IntPtr hWnd);

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool ShowWindow(IntPtr hWnd, ShowWindowCommands nCmdShow);

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool SetForegroundWindow(IntPtr hWnd);
}
