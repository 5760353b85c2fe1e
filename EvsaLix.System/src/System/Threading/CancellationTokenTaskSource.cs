namespace System.Threading
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Provides an IDisposable class around a CancellationTokenTaskSource for working without async.
    /// </summary>
    public sealed class CancellationTokenTaskSource<T> : IDisposable
    {
        private readonly IDisposable _registration;

        public CancellationTokenTaskSource(CancellationToken cancellationToken)
        {
            // An already cancelled token gives a completed, cancelled task and no registration, so
            // Dispose has nothing to release.
            if (cancellationToken.IsCancellationRequested)
            {
                Task = System.Threading.Tasks.Task.FromCanceled<T>(cancellationToken);
            }
            else
            {
                var tcs = new TaskCompletionSource<T>();

                // The task completes only through cancellation. Dispose removes the callback, and
                // the task then stays pending.
                _registration = cancellationToken.Register(() => tcs.TrySetCanceled(cancellationToken), false);

                Task = tcs.Task;
            }
        }

        /// <summary>
        /// The Task provided by a cancellation source.
        /// </summary>
        public Task<T> Task { get; private set; }

        /// <inheritdoc/>
        public void Dispose() => _registration?.Dispose();
    }
}
