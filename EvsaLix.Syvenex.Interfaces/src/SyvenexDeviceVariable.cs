using JetBrains.Annotations;

namespace EvsaLix.Syvenex.Interfaces
{
    /// <summary>
    /// Enumeration of device variables, based on the standard MMC layout, the first 5 are subroutines
    /// </summary>
    [PublicAPI]
    public enum SyvenexDeviceVariable
    {
        /* 
         * Subroutines
         * The first five known variables of an MMC controller are subroutines.
         * They have a specific function.
         *
         * InitializeSubRoutine - this subroutine contains all the commands required for initializing the controller.
         * CalibrateRailSubRoutine - the routine executed upon pressing the "Calibrate Rail" button in the MPC405 controller.
         * CalibrateAttenuationSubroutine - the routine executed upon pressing the "Calibrate Attenuation" button in the MPC405 controller.
         * SendRailHomeSubRoutine - the routine executed upon pressing the "Send Rail Home" button in the MPC405 controller.
         * SendAttenuatorHomeSubroutine - the routine executed upon pressing the "Send Attenuator Home" button in the MPC405 controller. 
         */
        InitializeSubRoutine = 1,
        /// <summary>
        /// Values are the controller's variable numbers, so changing a number addresses a different
        /// variable on the device.
        /// </summary>
        CalibrateRailSubRoutine = 2,
        CalibrateAttenuationSubroutine = 3,
        SendRailHomeSubRoutine = 4,
        SendAttenuatorHomeSubroutine = 5,

        /*
         * Variables 6 - 31 are technical readout variables for querying about the system status.
         */

        /*
         * Table Rev - revision number of the table generated at the factory.
         * Serial Number - the factory serial number. This is not writable. It is written to the controller at the factory.
         * Program Version -  revision number of the MPC450 program.
         */
        TableRev = 32,
        /// <summary>
        /// This variable is written at the factory, so treat it as read-only.
        /// </summary>
        SerialNumber = 33,
        MMStep = 34,
        ProgramVersion = 35,
        RailHomeMissPositiveCount = 36,
        RailHomeMissPositiveTotal = 37,
        RailHomeMissNegativeCount = 38,
        RailHomeMissNegativeTotal = 39,
        /// <summary>
        /// Numbering is not sequential here: 42 follows 39, while 40 and 41 are listed after it.
        /// </summary>
        RailHomingCount = 42,
        ZLens = 40,
        ZFix = 41,

        /*
         * Additional Serial Number Information. This section contains further information and serial numbers of system components. The
         * equipment serial number is not altered in this section.
         * Serial Number Information - (not a separate variable of its own)
         */
        CameraModel = 50,
        CameraSerialNumber = 51
    }
}
