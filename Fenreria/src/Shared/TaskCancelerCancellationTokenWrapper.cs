using System;
using System.Threading;
using Fenreria.Interfaces;

namespace Fenreria.Shared
{
    /// <summary>
    /// Gives a CancellationToken that is cancelled with the TaskCanceler, until disposed.
    /// </summary>
    public sealed class TaskCancelerCancellationTokenWrapper : IDisposable
    {
        private readonly CancellationTokenSource _linked;

        public TaskCancelerCancellationTokenWrapper(TaskCanceler taskCanceler)
        {
            _linked = CancellationTokenSource.CreateLinkedTokenSource((taskCanceler ?? TaskCanceler.None).Token);
        }

        public CancellationToken Token => _linked.Token;

        public void Dispose() => _linked.Dispose();
    }
}
