/*
 * Serializable calibration record and the settings definition that lets it be stored as a setting
 * value. The definition supplies a fresh default instance, passes values through coercion
 * unchanged and compares two records field by field.
 */
using System;
using EvsaLix.Configuration;

namespace M2.Shared
{
	[Serializable]
	public class PrecisionCalibration
	{
		public bool IsProCalibrated { get; set; }
		public bool IsProHardware { get; set; }
		public double ODx { get; set; }
		public double ODy { get; set; }
		public double Fx { get; set; } = Double.PositiveInfinity;
		public double Fy { get; set; } = Double.PositiveInfinity;

	}

	[Serializable]
	public class PrecisionCalibrationSettingValueDefinition : ISettingValueDefinition<PrecisionCalibration>
	{
		public PrecisionCalibrationSettingValueDefinition()
		{
			DefaultValue = new PrecisionCalibration();
		}

		public PrecisionCalibration DefaultValue { get; }
		object ISettingValueDefinition.DefaultValue
		{
			get { return DefaultValue; }
		}

		public PrecisionCalibration CoerceValue(PrecisionCalibration value)
		{
			return value;
		}

		public bool AreEqual(PrecisionCalibration value1, PrecisionCalibration value2)
		{
			// Two nulls compare as unequal, as does a null against a record; IsProHardware is not
			// compared, so records differing only there count as equal.
			return (value1 != null
					&& value2 != null
					&& value1.IsProCalibrated == value2.IsProCalibrated
					&& value1.Fx == value2.Fx
					&& value1.Fy == value2.Fy
					&& value1.ODx == value2.ODx
					&& value1.ODy == value2.ODy
			);
		}

		/// <summary>
		/// Arguments that are not PrecisionCalibration become null through as, so they compare
		/// unequal.
		/// </summary>
		public bool AreEqual(object value1, object value2)
		{
			return AreEqual(value1 as PrecisionCalibration, value2 as PrecisionCalibration);
		}

		public object CoerceValue(object value)
		{
			return value;
		}
	}
}
