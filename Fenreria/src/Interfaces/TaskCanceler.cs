using System;
using System.Threading;

namespace Fenreria.Interfaces
{
    /// <summary>
    /// Passed into long table operations so they can stop early. None is never cancelled.
    /// </summary>
    public class TaskCanceler : MarshalByRefObject
    {
        private readonly CancellationTokenSource _source = new CancellationTokenSource();

        public static TaskCanceler None { get; } = new TaskCanceler();

        public bool IsCancellationRequested => _source.IsCancellationRequested;

        internal CancellationToken Token => _source.Token;
    }
}
