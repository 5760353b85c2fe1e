/*
 * Table control contract: an enum naming its component interfaces, and an interface that
 * enumerates and connects tables, exposes the same sub-controls as the motor controller, and takes
 * write-only h2 and ZCam.
 */
using Fenreria.TreePattern.Interfaces;
using System.Collections.Generic;

namespace M2.Interfaces.TableControl
{
	public enum TableControlInterfaces
	{
		HARDWARE,
		TABLE_CONTROL,
		TABLE_ENUMERATOR,
		RAIL_HOMING_STATISTICS
	}

	public interface ITableControl : ISupportServerChange
	{
		IBeamStreamSettings BeamStreamSettings { get; }

		IRailControl RailControl { get; }

		IAttenuationControl AttenuationControl { get; }

		IShutterControl ShutterControl { get; }

		IPrecisionControl PrecisionControl { get; }

		void Connect(ITInfo info);

		bool IsHardware { get; }

		IList<ITInfo> Enumerate();

		double h2 { set; }
		double ZCam { set; }
	}
}
