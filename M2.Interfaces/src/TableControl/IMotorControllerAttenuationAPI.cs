/*
 * Low-level Y-axis motion calls for attenuation: calibrate, home, move to a position or a limit,
 * wait, stop, and limit and motion flags.
 */
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.TableControl
{
	public interface IMotorControllerAttenuationAPI
	{
		void CalibrateY();

		void GoToHomeY();

		double MinY { get; }

		double MaxY { get; }

		double PositionY { get; }

		void GoToY(double y);

		void GotoPlusLimitY();

		void GotoMinusLimitY();

		void WaitMovingY(int timeout = 0);

		void StopY();

		bool IsLowLimitY { get; }

		bool IsHighLimitY { get; }

		bool IsMovingY { get; }
	}
}
