/*
 * Caches the camera calibration of the table's precision hardware and writes changes back to the
 * device. The constructor pulls the orientation, the camera serial and model, and four double
 * values read by slot number. After that, every getter returns the cached copy, except
 * IsProHardware, which is read live. Each setter skips the device when the value is unchanged. The
 * double setters write their slot and then re-read it, so the cache holds what the device reports
 * back rather than the requested number.
 */
using Fenreria.TreePattern.Interfaces;
using M2.Interfaces;
using M2.Shared;
using System;
using System.Runtime.Versioning;
using M2.Interfaces.TableControl;

namespace M2.TableControl
{
    public class PrecisionControlHardware : IPrecisionControl
    {
        private readonly IMotorControllerPrecisionAPI _tableControlAPI;
        private TableOrientation _orientation;
        private Int32 _cameraSerial;
        private Int32 _cameraModel;
        private double _calibratedFocalLengthX;
        private double _calibratedFocalLengthY;
        private double _calibratedLensDistanceX;
        private double _calibratedLensDistanceY;

        public PrecisionControlHardware(ISupportGetInterfaceX coreLogicTrunk)
        {
            _tableControlAPI = (IMotorControllerPrecisionAPI)coreLogicTrunk.GetInterfaceX("TABLE_CONTROL_API");

            // Calibration is read only once, here; later device-side changes are not seen by the
            // getters.
            PullCalibrationData();
        }

        /// <summary>
        /// These slot numbers must match the ones used by Fx, Fy, ODx and ODy, because each setter
        /// writes and re-reads the same slot.
        /// </summary>
        void PullCalibrationData()
        {
            _orientation = _tableControlAPI.TableOrientation;
            _cameraSerial = _tableControlAPI.CameraSerialNumber;
            _cameraModel = _tableControlAPI.CameraModel;
            _calibratedFocalLengthX = _tableControlAPI.ReadDoubleValue(52);
            _calibratedFocalLengthY = _tableControlAPI.ReadDoubleValue(54);
            _calibratedLensDistanceX = _tableControlAPI.ReadDoubleValue(56);
            _calibratedLensDistanceY = _tableControlAPI.ReadDoubleValue(58);
        }

        public bool IsProHardware => _tableControlAPI.IsProHardware;

        /// <summary>
        /// Cached at construction and has no setter, so it does not change for this instance.
        /// </summary>
        public TableOrientation TableOrientation => _orientation;

        public int CalibratedCameraSN
        {
            get
            {
                return _cameraSerial;
            }
            set
            {
                if (value != _cameraSerial)
                    _tableControlAPI.CameraSerialNumber = (_cameraSerial = value);
            }
        }

        public int CalibratedCameraModel
        {
            get
            {
                return _cameraModel;
            }
            set
            {
                if (value != _cameraModel)
                    _tableControlAPI.CameraModel = (_cameraModel = value);
            }
        }

        public double Fx
        {
            get { return _calibratedFocalLengthX; }
            set
            {
                if (value != _calibratedFocalLengthX)
                {
                    _tableControlAPI.WriteDoubleValue(52, value);
                    // If the device reports back a value different from the one written, that
                    // value is cached, so setting the original number again differs from the cache
                    // and writes again.
                    _calibratedFocalLengthX = _tableControlAPI.ReadDoubleValue(52);
                }
            }
        }

        public double Fy
        {
            get { return _calibratedFocalLengthY; }
            set
            {
                if (value != _calibratedFocalLengthY)
                {
                    _tableControlAPI.WriteDoubleValue(54, value);
                    _calibratedFocalLengthY = _tableControlAPI.ReadDoubleValue(54);
                }
            }
        }

        public double ODx
        {
            get { return _calibratedLensDistanceX; }
            set
            {
                if (value != _calibratedLensDistanceX)
                {
                    _tableControlAPI.WriteDoubleValue(56, value);
                    _calibratedLensDistanceX = _tableControlAPI.ReadDoubleValue(56);
                }
            }
        }

        public double ODy
        {
            get { return _calibratedLensDistanceY; }
            set
            {
                if (value != _calibratedLensDistanceY)
                {
                    _tableControlAPI.WriteDoubleValue(58, value);
                    _calibratedLensDistanceY = _tableControlAPI.ReadDoubleValue(58);
                }
            }
        }
    }
}
