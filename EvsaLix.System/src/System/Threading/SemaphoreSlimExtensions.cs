namespace System.Threading
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Extension methods for the <see cref="SemaphoreSlim"/> class.
    /// </summary>
    public static class SemaphoreSlimExtensions
    {
        /// <summary>
        /// Waits for a specific amount of time or cancellation whichever happens first before returning a disposable value to the caller.
        /// </summary>
        /// <param name="semaphore">The semaphore to wait for.</param>
        /// <param name="timeout">An optional timeout value to wait for, if null waits forever.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public static async ValueTask<IDisposable> WaitAsyncAsDisposable(
            this SemaphoreSlim semaphore,
            TimeSpan? timeout = null,
            CancellationToken? cancellationToken = null)
        {
            // The fast path takes a free slot synchronously, even when the token is already
            // cancelled.
            if (semaphore.Wait(0))
            {
                // The returned object releases exactly one count, once.
                return new SemaphoreSlimReleaseDisposable(semaphore);
            }

            // A timeout gives false, which becomes TimeoutException. Cancellation surfaces as
            // OperationCanceledException.
            var wait = await WaitForSemaphoreAsync(semaphore, timeout, cancellationToken).ConfigureAwait(false);

            if (wait == false)
            {
                throw new TimeoutException("Timed out waiting for the semaphore");
            }

            return new SemaphoreSlimReleaseDisposable(semaphore);
        }

        private static async Task<bool> WaitForSemaphoreAsync(SemaphoreSlim semaphore, TimeSpan? timeout, CancellationToken? cancellationToken)
        {
            if (semaphore == null)
                throw new ArgumentNullException(nameof(semaphore));

            // With no timeout, the wait ends only on entry or cancellation, so the result is true.
            if (timeout.HasValue && cancellationToken.HasValue)
            {
                var waitResult = await semaphore.WaitAsync(timeout.Value, cancellationToken.Value).ConfigureAwait(false);
                return waitResult;
            }

            if (timeout.HasValue)
            {
                var waitResult = await semaphore.WaitAsync(timeout.Value).ConfigureAwait(false);
                return waitResult;
            }

            if (cancellationToken.HasValue)
            {
                await semaphore.WaitAsync(cancellationToken.Value).ConfigureAwait(false);
                return true;
            }

            await semaphore.WaitAsync().ConfigureAwait(false);
            return true;
        }

        /// <summary>
        /// Waits for a specific amount of time or cancellation whichever happens first before returning a disposable value to the caller.
        /// </summary>
        /// <param name="semaphore">The semaphore to wait for.</param>
        /// <param name="timeout">An optional timeout value to wait for, if null waits forever.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public static IDisposable WaitAsDisposable(
            this SemaphoreSlim semaphore,
            TimeSpan? timeout = null,
            CancellationToken? cancellationToken = null)
        {
            // Same fast path as the async version; the slower paths below block the calling
            // thread.
            if (semaphore.Wait(0))
            {
                return new SemaphoreSlimReleaseDisposable(semaphore);
            }

            var wait = WaitForSemaphore(semaphore, timeout, cancellationToken);

            if (wait == false)
            {
                throw new TimeoutException("Timed out waiting for the semaphore");
            }

            return new SemaphoreSlimReleaseDisposable(semaphore);
        }

        private static bool WaitForSemaphore(SemaphoreSlim semaphore, TimeSpan? timeout, CancellationToken? cancellationToken)
        {
            if (semaphore == null)
                throw new ArgumentNullException(nameof(semaphore));

            // InfiniteTimeSpan waits forever. Other negative timeouts throw
            // ArgumentOutOfRangeException.
            if (timeout.HasValue && cancellationToken.HasValue)
            {
                return semaphore.Wait(timeout.Value, cancellationToken.Value);
            }

            if (timeout.HasValue)
            {
                return semaphore.Wait(timeout.Value);
            }

            if (cancellationToken.HasValue)
            {
                semaphore.Wait(cancellationToken.Value);
                return true;
            }

            semaphore.Wait();
            return true;
        }

        /// <summary>
        /// Performs critical urgent work
        /// </summary>
        /// <param name="semaphoreSlim">The semaphore.</param>
        /// <param name="work">The work.</param>
        /// <param name="timeout">The maximum time to wait for entry to the semaphore.</param>
        /// <param name="cancellationToken">A cancellation token which can be used to cancel the call.</param>
        public static async Task PerformCriticalWorkAsync(
            this SemaphoreSlim semaphoreSlim,
            Func<Task> work,
            TimeSpan? timeout = null,
            CancellationToken? cancellationToken = null)
        {
            // There is no Wait(0) fast path here; entry always goes through the awaited wait.
            var wait = await WaitForSemaphoreAsync(semaphoreSlim, timeout, cancellationToken).ConfigureAwait(false);

            if (wait == false)
            {
                throw new TimeoutException("Timed out waiting for the semaphore");
            }

            // A timeout or cancellation throws before this try block, so a slot that was never
            // taken is never released.
            try
            {
                await work().ConfigureAwait(false);
            }
            finally
            {
                // Runs whether work completes or throws, returning exactly the one count taken
                // above.
                semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Performs critical urgent work
        /// </summary>
        /// <param name="semaphoreSlim">The semaphore.</param>
        /// <param name="work">The work.</param>
        /// <param name="timeout">The maximum time to wait for entry to the semaphore.</param>
        /// <param name="cancellationToken">A cancellation token which can be used to cancel the call.</param>
        /// <returns>The result of the critical operation.</returns>
        public static async Task<T> PerformCriticalWorkAsync<T>(
            this SemaphoreSlim semaphoreSlim,
            Func<Task<T>> work,
            TimeSpan? timeout = null,
            CancellationToken? cancellationToken = null)
        {
            var wait = await WaitForSemaphoreAsync(semaphoreSlim, timeout, cancellationToken).ConfigureAwait(false);

            if (wait == false)
            {
                throw new TimeoutException("Timed out waiting for the semaphore");
            }

            try
            {
                return await work().ConfigureAwait(false);
            }
            finally
            {
                semaphoreSlim.Release();
            }
        }
    }
}
