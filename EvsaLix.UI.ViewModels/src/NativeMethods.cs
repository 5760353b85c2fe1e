using System;
using System.Runtime.InteropServices;
using System.Text;

namespace EvsaLix.UI
{
    /// <summary>
    /// Runs in place of the crashed application's normal work; see
    /// <see cref="ApplicationRecoveryHelper.RegisterForRecovery"/>.
    /// </summary>
    public delegate void RecoveryCallback(RecoveryData data);

    /// <summary>
    /// Cases in which Windows does not restart a registered application.
    /// </summary>
    [Flags]
    public enum RestartRestrictions
    {
        None = 0
    }

    internal static class NativeMethods
    {
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        internal delegate int InternalRecoveryCallback(object state);

        [DllImport("kernel32.dll")]
        internal static extern uint RegisterApplicationRecoveryCallback(IntPtr recoveryCallback, IntPtr parameter, uint pingInterval, uint flags);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern int RegisterApplicationRestart(string commandLineArgs, int flags);

        [DllImport("kernel32.dll")]
        internal static extern int UnregisterApplicationRecoveryCallback();

        [DllImport("kernel32.dll")]
        internal static extern int UnregisterApplicationRestart();

        [DllImport("kernel32.dll")]
        internal static extern void ApplicationRecoveryFinished([MarshalAs(UnmanagedType.Bool)] bool success);

        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool PathCompactPathEx(StringBuilder pszOut, string pszSrc, int cchMax, int dwFlags);

        [DllImport("kernel32.dll")]
        internal static extern int ApplicationRecoveryInProgress([MarshalAs(UnmanagedType.Bool)] out bool canceled);
    }
}
