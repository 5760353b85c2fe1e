/*
 * Plain record of a lens's stored properties; CalculateEffectFocalLength passes the record itself
 * to LensCalculations to rescale FocalLength from CalibrationWavelength to the requested
 * wavelength.
 */
using M2.Interfaces.RFIDControl;

namespace M2.Shared
{
	public class LensSettings : ILensSettings
	{
        public int SerialNumber { get; set; }
        public float FocalLength { get; set; }
        public float BackFocalLength { get; set; }
        public float CalibrationWavelength { get; set; }
        public float CenterThickness { get; set; }
        public MaterialEnum Material { get; set; }
        public WavelengthRangeEnum WavelengthRange { get; set; }

		public double CalculateEffectFocalLength(double wavelength)
		{
			return LensCalculations.EffectiveFocalLength(this, wavelength);
		}

	}
}
