/*
 * Adds run-series notifications on top of RunManagerRouter: runs to complete, runs completed, run
 * mode, and series start and completion, each forwarding the caller's sender.
 */
using M2.Interfaces.Run;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
	public class MultiRunManagerRouter : RunManagerRouter, IMultiRunManagerChange
	{
		public event Void_Object RunsCompletedChanged;

		public event Void_Object RunsToCompleteChanged;
		public event Void_Object RunModeChanged;

		public event Void_Object RunSeriesCompleted;
		public event Void_Object RunSeriesStarted;

		/// <summary>
		/// RunsToCompleteChange raises RunsToCompleteChanged, not RunsCompletedChanged declared
		/// first above; each method here feeds exactly one event.
		/// </summary>
		public void RunsToCompleteChange(object sender) { RunsToCompleteChanged?.Invoke(sender); }

		public void RunsCompletedChange(object sender) { RunsCompletedChanged?.Invoke(sender); }

		public void RunModeChange(object sender) { RunModeChanged?.Invoke(sender); }

		public void RunSeriesComplete(object sender) { RunSeriesCompleted?.Invoke(sender); }

		public void RunSeriesStart(object sender) { RunSeriesStarted?.Invoke(sender); }
	}
}
