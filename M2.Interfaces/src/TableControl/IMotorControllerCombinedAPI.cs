/*
 * Merges every low-level motor controller API, settings and callback support into one interface
 * and adds rail homing statistics.
 */
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.TableControl
{
	public interface IMotorControllerCombinedAPI : IMotorControllerAPI, ISupportServerChange, IBeamStreamSettings, ICallbackCopyable, IMotorControllerRailAPI, IMotorControllerAttenuationAPI, IMotorControllerShutterAPI, IMotorControllerPrecisionAPI
	{
		IHomingStatistics RailHomingStatistics { get; }
	}
}
