/*
 * Rail contract: a status enum and a control interface with position limits, commands to
 * calibrate, home and stop, and write-only inputs for moving.
 */
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.TableControl
{
	public enum RailStatus
	{
		Ready,
		Moving,
		PositionAuto,
		Errored,
		PositionAutoIdentified,
	}

	public interface IRailControl : ISupportServerChange, ICallbackCopyable
	{
		double MinPosition { get; }
		double MaxPosition { get; }
		double? CurrentPosition { get; }
		double Position { set; }
		double PositionSet { set; }
		RailStatus Status { get; }
		double h2 { set; }
		double ZCam { set; }
		double StepSize { get; }

		void Calibrate();

		void GoToHome();

		void Stop();
	}
}
