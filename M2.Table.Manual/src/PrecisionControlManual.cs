/*
 * Precision control for a floor-mounted table that is not Pro hardware and has no camera
 * calibration: every calibration property returns a fixed value and ignores writes.
 */
using M2.Interfaces.TableControl;
using M2.Shared;

namespace M2.Table.Manual
{
    public class PrecisionControlManual : PrecisionControl
    {
        public override TableOrientation TableOrientation => TableOrientation.Floor;
        public override bool IsProHardware => false;

        #region precision calibration
        /// <summary>
        /// Camera serial number and model always read as zero, whatever is assigned.
        /// </summary>
        public override int CalibratedCameraSN
        { get => 0; set { } }
        public override int CalibratedCameraModel
        { get => 0; set { } }
        /// <summary>
        /// Fx and Fy always read as positive infinity, and ODx and ODy as zero, because the setters
        /// are empty.
        /// </summary>
        public override double Fx
        { get => double.PositiveInfinity; set { } }
        public override double Fy
        { get => double.PositiveInfinity; set { } }
        public override double ODx
        { get => 0.0; set { } }
        public override double ODy
        { get => 0.0; set { } }
        #endregion
    }
}
