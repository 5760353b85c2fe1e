using EvsaLix.Configuration;
using M2.Interfaces.ResultEngine;
using Fenreria.Interfaces;
using Fenreria.Interfaces.DataSource;
using Fenreria.TreePattern.Interfaces;
using System;
using System.Runtime.Remoting.Messaging;

namespace M2.Interfaces.Run
{
	public interface IRunManagerChange : IServerChange, IUniqueKey
	{
		/// <summary>
		/// FrameAdd and RunFinish carry no sender, so a client has to query the manager itself to
		/// learn the new state.
		/// </summary>
		[OneWay]
		void FrameAdd(); // no params

		[OneWay]
		void RunFinish(); // no params

		[OneWay]
		void ModeChange(object sender); // object, AbstractTExecutor - may be null

		[OneWay]
		void MethodChange(object sender); // object, AbstractTExecutor - no nulls allowed

		[OneWay]
		void SettingsChange(object sender);

		[OneWay]
		void StatusChange(object sender);

		[OneWay]
		void IsCapturingAdditionalFrameChange(bool isCapturing);
	}


	/// <summary>
	/// Running M2 procedures on frames.
	/// </summary>
	public interface IRunManager : ISupportServerChange, IPersistent
	{
		/// <summary>
		/// Add the <see cref="IFrameComputer.CurrentFrame">the current frame</see> to <see cref="IFrameCollection">the buffer</see> and start running the procedures before 
		/// returning control to the caller.  If a run is in progress, don't do anything.
		/// </summary>
		/// <returns>false: if a run is already in progress, don't do anything and return false.</returns>
		bool UseCurrentFrame();

		/// <summary>
		/// Select the method used to generate the z locations
		/// </summary>
		RunMethods Method { get; set; }

		/// <summary>
		/// Start a run.  If the <see cref="RunStatus"/> != READY, this method does nothing.
		/// </summary>
		void StartRun();

		/// <summary>
		/// Delete all the frames and start the run over again.
		/// </summary>
		void FinishRun();

		/// <summary>
		/// Stop to run and discard all the camera locations and the frames taken
		/// </summary>
		void AbortRun();

		/// <summary>
		/// Find out about the current state of the system
		/// </summary>
		RunStatus Status { get; }
		/// <summary>
		/// This is the status held before Status last changed. Comparing the two lets a client see
		/// which transition just happened.
		/// </summary>
		RunStatus OldStatus { get; }

		/// <summary>
		/// Find out about desired z locations of the camera from the Method mechanism
		/// </summary>
		IZLocations ZLocations { get; }

		/// <summary>
		/// provided to allow the front panel to access the values of it's current Z Generator
		/// </summary>
		IZGenerator ZGenerator { get; }

		/// <summary>
		/// Request that the current RunManager execute an Ultracal.
		/// </summary>
		void ForceUltracal();

		/// <summary>
		/// The UI should poll this value to present the error to the user and provide instructions for clearing the issue.
		/// </summary>
		String ErrorMessage { get; }

		/// <summary>
		/// Captures one more frame at the given location after the run. Progress shows in
		/// IsCapturingAdditionalFrame.
		/// </summary>
		void CaptureFramePostRun(ZLocation zLocation);

		/// <summary>
		/// Changes to this value are also pushed through
		/// IRunManagerChange.IsCapturingAdditionalFrameChange, so clients need not poll it.
		/// </summary>
		bool IsCapturingAdditionalFrame { get; }
	}
}
