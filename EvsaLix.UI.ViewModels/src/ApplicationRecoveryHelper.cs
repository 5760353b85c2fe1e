/*
 * Wraps the Windows application recovery and restart registration calls made through
 * NativeMethods. RegisterForRecovery builds a managed callback, keeps it in a static field and
 * hands its function pointer to Windows. When recovery starts, that callback runs the caller's
 * RecoveryCallback asynchronously, polls until it completes or ApplicationRecoveryInProgress
 * reports true, and then reports success or failure back. Each register and unregister method
 * turns a nonzero native result into a Win32Exception carrying that code.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace EvsaLix.UI
{
    public static class ApplicationRecoveryHelper
    {
        /// <summary>
        /// Holds the delegate whose function pointer Windows keeps, so the garbage collector cannot
        /// reclaim it while it is registered; a second registration replaces it.
        /// </summary>
        private static NativeMethods.InternalRecoveryCallback registeredRecoveryCallback;

        public static void RegisterForRecovery(RecoveryCallback callback, TimeSpan interval)
        {
            if (callback == null) { throw new ArgumentNullException(nameof(callback)); }

            // Truncated to whole milliseconds, so 5.5 seconds becomes 5500 and 0.4 ms becomes 0.
            uint pingInterval = (uint)interval.TotalMilliseconds;

            NativeMethods.InternalRecoveryCallback recoveryPoint = (o) =>
            {
                try
                {
                    RecoveryData data = o as RecoveryData ?? new RecoveryData(interval);

                    bool isRecoveryInProgress = ApplicationRecoveryInProgress();

                    IAsyncResult result = callback.BeginInvoke(data, null, null);

                    // Polls at a third of the interval, so 5000 ms gives 1666 ms; below 3 ms this
                    // is 0, and the loop only yields between checks.
                    int milliseconds = (int)data.PingInterval.TotalMilliseconds / 3;

                    while (!isRecoveryInProgress && !result.IsCompleted)
                    {
                        Thread.Sleep(milliseconds);
                        isRecoveryInProgress = ApplicationRecoveryInProgress();
                    }

                    // A true result from ApplicationRecoveryInProgress ends the process at once
                    // through FailFast, so neither EndInvoke nor the finished report runs.
                    if (isRecoveryInProgress)
                    {
                        Environment.FailFast("user canceled recovery");
                    }

                    callback.EndInvoke(result);

                    ApplicationRecoveryFinished(success: true);
                }
                catch (Exception)
                {
                    // Any failure is reported as unsuccessful before the exception propagates,
                    // including an exception from the callback that EndInvoke rethrows.
                    ApplicationRecoveryFinished(success: false);

                    throw;
                }

                return 0;
            };
            registeredRecoveryCallback = recoveryPoint;
            IntPtr recoveryCallback = Marshal.GetFunctionPointerForDelegate(recoveryPoint);
            uint result = NativeMethods.RegisterApplicationRecoveryCallback(recoveryCallback, IntPtr.Zero, pingInterval, 0);

            if (result != 0) { throw new System.ComponentModel.Win32Exception((int)result); }
        }

        public static void RegisterForRestart(string commandLineArgs, RestartRestrictions restartRestrictions = RestartRestrictions.None)
        {   
            int result = NativeMethods.RegisterApplicationRestart(commandLineArgs, (int)restartRestrictions);

            if (result != 0) { throw new System.ComponentModel.Win32Exception(result); }
        }

        public static void UnregisterRecovery()
        {
            int result = NativeMethods.UnregisterApplicationRecoveryCallback();
            if (result != 0) { throw new System.ComponentModel.Win32Exception(result); }
        }

        public static void UnregisterRestart()
        {
            int result = NativeMethods.UnregisterApplicationRestart();
            if (result != 0) { throw new System.ComponentModel.Win32Exception(result); }
        }

        private static void ApplicationRecoveryFinished(bool success)
        {
            NativeMethods.ApplicationRecoveryFinished(success);
        }

        private static bool ApplicationRecoveryInProgress()
        {
            int result = NativeMethods.ApplicationRecoveryInProgress(out bool isRecoveryInProgress);

            if (result != 0) { throw new System.ComponentModel.Win32Exception(result); }

            return isRecoveryInProgress;
        }
    }

    public class RecoveryData
    {
        public RecoveryData(TimeSpan pingInterval)
        {
            PingInterval = pingInterval;
        }

        public TimeSpan PingInterval { get; }
    }
}
