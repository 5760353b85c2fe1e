/*
 * Names the calibration levels that ICalibrationVerifier.Calibration reports, from NONE to
 * PRO_MODE.
 */
namespace M2.Interfaces.DataSource
{
    public enum CalibrationStatus
    {
        NONE,
        UNCALIBRATED,
        CALIBRATED,
        PRO_CAPABLE,
        PRO_MODE
    }
}
