using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace M2.Table.Syvenex
{
    /// <summary>
    /// Runs the queued tasks one after another, in order, on one background thread of the given
    /// name.
    /// </summary>
    internal sealed class SingleThreadTaskScheduler : TaskScheduler
    {
        private readonly BlockingCollection<Task> _tasks = new BlockingCollection<Task>();
        private readonly Thread _thread;

        public SingleThreadTaskScheduler(string name)
        {
            _thread = new Thread(() =>
            {
                foreach (var task in _tasks.GetConsumingEnumerable())
                {
                    TryExecuteTask(task);
                }
            }) {Name = name, IsBackground = true};
            _thread.Start();
        }

        public override int MaximumConcurrencyLevel => 1;

        protected override void QueueTask(Task task) => _tasks.Add(task);

        /// <summary>
        /// Inline only on the scheduler's own thread, so tasks never run elsewhere.
        /// </summary>
        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) =>
            Thread.CurrentThread == _thread && TryExecuteTask(task);

        protected override IEnumerable<Task> GetScheduledTasks() => _tasks.ToArray();
    }
}
