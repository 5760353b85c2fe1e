/*
 * Exposes a calibration status and pro calibration error flags next to a CheckCalibration call,
 * with server change notification support.
 */
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.DataSource
{
    public interface ICalibrationVerifier : ISupportServerChange
    {
        CalibrationStatus Calibration { get; }
        void CheckCalibration();
        ProCalibrationError ProCalibrationError { get; }
    }
}
