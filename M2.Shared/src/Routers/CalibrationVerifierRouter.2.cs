/*
 * Carries two separate calibration notifications, and each raise method forwards its sender only
 * to its own event, so ordinary and precision calibration listeners stay independent.
 */
using System;
using M2.Interfaces.DataSource;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
	public class CalibrationVerifierRouter : SingletonRefObject, ICalibrationVerifierRouter, IServerChange, IUniqueKey
	{
		public event Void_Object CalibrationChange;
		public event Void_Object PrecisionCalibrationChange;


		public void CalibrationChanged(object sender) { CalibrationChange?.Invoke(sender); }
		public void PrecisionCalibrationChanged(object sender) { PrecisionCalibrationChange?.Invoke(sender); }

		/// <summary>
		/// GUID key fixed per instance.
		/// </summary>
		public string UniqueKey { get; } = Guid.NewGuid().ToString();
	}
}
