/*
 * Computes a lens material's refractive index at a wavelength and uses it to rescale a calibrated
 * focal length to another wavelength. RefractiveIndex applies a three-term Sellmeier equation for
 * fused silica (UVFS or Fused_Silica) and calcium fluoride. It returns a fixed 1.5 for N_BK7 and 0
 * for any other material.
 */
using System;
using M2.Interfaces.RFIDControl;

namespace M2.Shared
{
	public static class LensCalculations
	{
		public static double RefractiveIndex(MaterialEnum material, double wavelength)
		{
			var B1 = 0.0;
			var B2 = 0.0;
			var B3 = 0.0;
			var C1 = 0.0;
			var C2 = 0.0;
			var C3 = 0.0;

			switch (material)
			{
				case MaterialEnum.N_BK7:
					return 1.5;
				case MaterialEnum.UVFS:
				case MaterialEnum.Fused_Silica:
					B1 = 0.6961663;
					B2 = 0.4079426;
					B3 = 0.8974794;
					C1 = 0.004679148;
					C2 = 0.0135120631;
					C3 = 97.9340025;
					break;
				case MaterialEnum.Calcium_Fluoride:
					B1 = 0.5675888;
					B2 = 0.4710914;
					B3 = 3.8484723;
					C1 = 0.00252643;
					C2 = 0.0100783;
					C3 = 1200.556;
					break;
				default:
					return 0;
			}

			// The wavelength is divided by 1000 before squaring, the scale the Sellmeier
			// coefficients are used at; for example 1064 becomes 1.064, whose square is about
			// 1.132.
			var WavelengthSquared = Math.Pow(wavelength / 1000, 2);
			var RHS1 = (B1 * WavelengthSquared) / (WavelengthSquared - C1);
			var RHS2 = (B2 * WavelengthSquared) / (WavelengthSquared - C2);
			var RHS3 = (B3 * WavelengthSquared) / (WavelengthSquared - C3);

			var RHSSum = 1 + RHS1 + RHS2 + RHS3;

			return Math.Sqrt(RHSSum);
		}

		public static double EffectiveFocalLength(ILensSettings lensSettings, double wavelength)
		{
			return EffectiveFocalLength(lensSettings.Material, wavelength, lensSettings.FocalLength, lensSettings.CalibrationWavelength);
		}

		public static double EffectiveFocalLength(MaterialEnum material, double wavelength, double calibrationFocalLength, double calibrationWavelength)
		{
			var calN = RefractiveIndex(material, calibrationWavelength);
			var workN = RefractiveIndex(material, wavelength);

			// Focal length scales with 1/(n-1): f = fCal·(nCal−1)/(nWork−1), so a lower index at
			// the working wavelength lengthens it. N_BK7 (1.5 at both wavelengths) and unsupported
			// materials (0 at both) make the ratio 1 and return fCal unchanged.
			return calibrationFocalLength * (calN - 1) / (workN - 1);
		}

	}
}
