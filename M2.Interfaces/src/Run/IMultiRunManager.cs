/*
 * Multi-run contract: IRunSetup holds a run count and mode, IMultiRunManager extends the
 * single-run manager with progress counters and start calls, and its change interface adds one-way
 * series notifications.
 */
using EvsaLix.Configuration;
using Fenreria.TreePattern.Interfaces;
using System.Runtime.Remoting.Messaging;

namespace M2.Interfaces.Run
{
	public interface IRunSetup
	{
		int NumberOfRuns { get; set; }
		RunMode RunMode { get; set; }
	}

	public interface IMultiRunManager : IRunManager, ISupportServerChange, IPersistent
	{
		int RunsToComplete { get; }
		int RunsCompleted { get; }
		RunMode RunMode { get; }

		void StartSingleRun();
		void StartMultipleRuns(int numberOfRuns);
	}

	/// <summary>
	/// Extends IRunManagerChange, so a listener also receives every single-run callback.
	/// </summary>
	public interface IMultiRunManagerChange : IRunManagerChange, IServerChange, IUniqueKey
	{
		[OneWay]
		void RunSeriesComplete(object sender);

		[OneWay]
		void RunSeriesStart(object sender);

		[OneWay]
		void RunModeChange(object sender);

		[OneWay]
		void RunsCompletedChange(object sender);

		[OneWay]
		void RunsToCompleteChange(object sender);
	}
}
