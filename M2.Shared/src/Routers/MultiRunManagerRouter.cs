/*
 * Adds multi-run notifications to RunManagerRouter: five independent methods, each raising its
 * matching event with the caller's sender, for run counts, run mode and a run series starting or
 * completing.
 */
using M2.Interfaces.Run;
using Fenreria.Interfaces.Events;

namespace M2.Shared.Routers
{
    public class MultiRunManagerRouter : RunManagerRouter, IMultiRunManagerChange
    {
        public event Void_Object RunsCompletedChanged;
        public event Void_Object RunsToCompleteChanged;
        public event Void_Object RunModeChanged;
        public event Void_Object RunSeriesCompleted;
        public event Void_Object RunSeriesStarted;

        public void RunsToCompleteChange(object sender) => RunsToCompleteChanged?.Invoke(sender);
        public void RunsCompletedChange(object sender) => RunsCompletedChanged?.Invoke(sender);
        public void RunModeChange(object sender) => RunModeChanged?.Invoke(sender);
        /// <summary>
        /// Start and completion are not paired or checked here; each fires whenever it is called.
        /// </summary>
        public void RunSeriesComplete(object sender) => RunSeriesCompleted?.Invoke(sender);
        public void RunSeriesStart(object sender) => RunSeriesStarted?.Invoke(sender);
    }
}
