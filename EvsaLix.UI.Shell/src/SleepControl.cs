/*
 * Turns the screen saver on or off and controls whether Windows may sleep, using two Win32 calls
 * through NativeMethods. AllowSleep and DisallowSleep differ only in the values they pass.
 */
namespace EvsaLix.UI.Shell
{
    /// <summary>
    /// Enables or disables the screen saver and system sleep.
    /// </summary>
    /// <remarks>
    /// This overrides screen-saver timeouts.
    /// http://msdn.microsoft.com/en-us/library/windows/desktop/ms686229(v=vs.85).aspx
    /// </remarks>
    public static class SleepControl
    {
        public static void AllowSleep()
        {
            SetScreenSaverActive(true);
        }

        public static void DisallowSleep()
        {
            SetScreenSaverActive(false);
        }

        private static void SetScreenSaverActive(bool active)
        {
            // SPI_SETSCREENSAVEACTIVE takes its setting from uiParam; pvParam is only passed by
            // reference to fit the call.
            var pvParam = 0;
            int uiParam;
            NativeMethods.EXECUTION_STATE flags;

            if (active)
            {
                // A uiParam of 1 turns the screen saver on and 0 turns it off.
                uiParam = 1;
                // ES_CONTINUOUS on its own clears the display and system requirements set by an
                // earlier DisallowSleep. Execution state applies per thread, so this clears it
                // only for the thread that set it.
                flags = NativeMethods.EXECUTION_STATE.ES_CONTINUOUS;
            }
            else
            {
                uiParam = 0;
                flags = NativeMethods.EXECUTION_STATE.ES_SYSTEM_REQUIRED |
                        NativeMethods.EXECUTION_STATE.ES_DISPLAY_REQUIRED |
                        NativeMethods.EXECUTION_STATE.ES_CONTINUOUS;
            }

            // SPIF_SENDCHANGE broadcasts the setting change to other windows.
            NativeMethods.SystemParametersInfo(NativeMethods.SPI_SETSCREENSAVEACTIVE, uiParam, ref pvParam,
                NativeMethods.SPIF_SENDCHANGE);
            NativeMethods.SetThreadExecutionState(flags);
        }
    }
}
