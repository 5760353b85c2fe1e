/*
 * Motor controller contract: enumerate available tables, connect to one, disconnect, and reach its
 * settings and its rail, attenuation, shutter and precision sub-controls.
 */
using Fenreria.TreePattern.Interfaces;
using System.Collections.Generic;

namespace M2.Interfaces.TableControl
{
	public interface IMotorController : ISupportServerChange
	{
		IList<ITInfo> Enumerate();

		bool Connect(ITInfo tInfo);

		bool Disconnect();

		bool IsHardware { get; }

		IBeamStreamSettings BeamStreamSettings { get; }

		IRailControl RailControl { get; }

		IAttenuationControl AttenuationControl { get; }

		IShutterControl ShutterControl { get; }

		IPrecisionControl PrecisionControl { get; }
	}
}
