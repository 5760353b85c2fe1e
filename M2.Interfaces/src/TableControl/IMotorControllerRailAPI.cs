/*
 * Low-level X-axis rail calls: calibrate, home, move to a position or a limit, wait for motion
 * with a timeout defaulting to 0, and stop.
 */
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.TableControl
{
	public interface IMotorControllerRailAPI
	{
		void CalibrateX();

		void GoToHomeX();

		double MinX { get; }

		double MaxX { get; }

		double PositionX { get; }

		void GoToX(double x);

		void GotoPlusLimitX();

		void GotoMinusLimitX();

		void WaitMovingX(int timeout = 0);

		void StopX();

		bool IsLimitX { get; }

		bool IsMovingX { get; }

		double StepSize { get; }
	}
}
