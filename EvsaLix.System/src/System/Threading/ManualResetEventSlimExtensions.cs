namespace System.Threading
{
    using System.Threading.Tasks;

    /// <summary>
    /// Provides a set of extension methods for the <see cref="ManualResetEventSlim"/> class.
    /// </summary>
    public static class ManualResetEventSlimExtensions
    {
        /// <summary>
        /// Asynchronously waits for the specified <see cref="ManualResetEventSlim"/> to be signaled.
        /// </summary>
        /// <param name="handle">The <see cref="ManualResetEventSlim"/> to wait for.</param>
        /// <param name="millisecondsTimeout">
        /// The number of milliseconds to wait before timing out.
        /// Specify -1 to wait indefinitely.
        /// </param>
        /// <param name="cancellationToken">A cancellation token to observe while waiting for the event handle to be signaled.</param>
        /// <returns>A Task&lt;bool&gt; that will complete with a result of true when the event handle is signaled and false when the timeout expires.</returns>
        public static async System.Threading.Tasks.Task<bool> WaitAsync(
            this ManualResetEventSlim handle,
            int millisecondsTimeout,
            CancellationToken cancellationToken)
        {
            if (handle == null)
                throw new ArgumentNullException(nameof(handle));

            // Register a callback that signals the TCS when the ManualResetEventSlim is set.
            RegisteredWaitHandle registeredHandle = null;
            // A default registration disposes as a no-op, so the finally block is valid even if
            // registration never happens.
            CancellationTokenRegistration tokenRegistration = default;
            try
            {
                var tcs = new TaskCompletionSource<bool>();
                // Reading WaitHandle makes the event allocate its kernel handle. executeOnlyOnce
                // means the callback runs at most once: true when signaled, false on timeout. A
                // timeout of -1 waits indefinitely and 0 only tests the state.
                registeredHandle = ThreadPool.RegisterWaitForSingleObject(
                    handle.WaitHandle,
                    (state, timedOut) => ((TaskCompletionSource<bool>)state).TrySetResult(!timedOut),
                    tcs,
                    millisecondsTimeout,
                    true);

                // Registered after the wait, so an already cancelled token cancels the task at
                // once. The Try methods let the first of signal, timeout or cancellation win.
                tokenRegistration = cancellationToken.Register(
                    state => ((TaskCompletionSource<bool>)state).TrySetCanceled(),
                    tcs);
                // A cancelled token surfaces here as TaskCanceledException.
                return await tcs.Task.ConfigureAwait(false);
            }
            finally
            {
                // Removes a wait left pending by cancellation, so the thread pool stops watching
                // the handle.
                registeredHandle?.Unregister(null);
                tokenRegistration.Dispose();
            }
        }

        /// <summary>
        /// Asynchronously waits for the specified <see cref="ManualResetEventSlim"/> to be signaled.
        /// </summary>
        /// <param name="handle">The <see cref="ManualResetEventSlim"/> to wait for.</param>
        /// <param name="millisecondsTimeout">
        /// The number of milliseconds to wait before timing out.
        /// Specify -1 to wait indefinitely.
        /// </param>
        /// <returns>A Task&lt;bool&gt; that will complete with a result of true when the event handle is signaled and false when the timeout expires.</returns>
        public static async System.Threading.Tasks.Task<bool> WaitAsync(
            this ManualResetEventSlim handle,
            int millisecondsTimeout)
        {
            if (handle == null)
                throw new ArgumentNullException(nameof(handle));

            // Register a callback that signals the TCS when the ManualResetEventSlim is set.
            RegisteredWaitHandle registeredHandle = null;
            try
            {
                var tcs = new TaskCompletionSource<bool>();
                // The TimeSpan overloads pass (int)TotalMilliseconds, so Timeout.InfiniteTimeSpan
                // arrives as -1 and fractions are truncated, e.g. 1.9 ms becomes 1.
                registeredHandle = ThreadPool.RegisterWaitForSingleObject(
                    handle.WaitHandle,
                    (state, timedOut) => ((TaskCompletionSource<bool>)state).TrySetResult(!timedOut),
                    tcs,
                    millisecondsTimeout,
                    true);

                // With -1 and no signal, this task never completes.
                return await tcs.Task.ConfigureAwait(false);
            }
            finally
            {
                // Unregistering after the one-shot callback has already run is allowed.
                registeredHandle?.Unregister(null);
            }
        }

        /// <summary>
        /// Asynchronously waits for the specified <see cref="ManualResetEventSlim"/> to be signaled.
        /// </summary>
        /// <param name="handle">The <see cref="ManualResetEventSlim"/> to wait for.</param>
        /// <param name="timeout">
        /// The  <see cref="TimeSpan"/> to wait before timing out.
        /// </param>
        /// <param name="cancellationToken">A cancellation token to observe while waiting for the event handle to be signaled.</param>
        /// <returns>A Task&lt;bool&gt; that will complete with a result of true when the event handle is signaled and false when the timeout expires.</returns>
        public static System.Threading.Tasks.Task<bool> WaitAsync(
            this ManualResetEventSlim handle,
            TimeSpan timeout,
            CancellationToken cancellationToken) => handle.WaitAsync((int)timeout.TotalMilliseconds, cancellationToken);

        /// <summary>
        /// Asynchronously waits for the specified <see cref="ManualResetEventSlim"/> to be signaled.
        /// </summary>
        /// <param name="handle">The <see cref="ManualResetEventSlim"/> to wait for.</param>
        /// <param name="timeout">
        /// The <see cref="TimeSpan"/> to wait before timing out.
        /// </param>
        /// <returns>A Task&lt;bool&gt; that will complete with a result of true when the event handle is signaled and false when the timeout expires.</returns>
        public static System.Threading.Tasks.Task<bool> WaitAsync(
            this ManualResetEventSlim handle,
            TimeSpan timeout) => handle.WaitAsync((int)timeout.TotalMilliseconds);

        /// <summary>
        /// Asynchronously waits for the specified <see cref="ManualResetEventSlim"/> to be signaled.
        /// </summary>
        /// <param name="handle">The <see cref="ManualResetEventSlim"/> to wait for.</param>
        /// <param name="cancellationToken">A cancellation token to observe while waiting for the event handle to be signaled.</param>
        /// <returns>A Task&lt;bool&gt; that will complete with a result of true when the event handle is signaled and false when the timeout expires.</returns>
        public static System.Threading.Tasks.Task<bool> WaitAsync(
            this ManualResetEventSlim handle,
            CancellationToken cancellationToken) => handle.WaitAsync(-1, cancellationToken);
    }
}
