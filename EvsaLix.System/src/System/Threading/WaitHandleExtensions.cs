namespace System.Threading
{
    using System.Threading.Tasks;

    /// <summary>
    /// Provides a set of extension methods for the <see cref="WaitHandle"/> class.
    /// </summary>
    public static class WaitHandleExtensions
    {
        /// <summary>
        /// Asynchronously waits for the specified <see cref="WaitHandle"/> to be signaled.
        /// </summary>
        /// <param name="handle">The <see cref="WaitHandle"/> to wait for.</param>
        /// <param name="millisecondsTimeout">
        /// The number of milliseconds to wait before timing out.
        /// Specify -1 to wait indefinitely.
        /// </param>
        /// <param name="cancellationToken">A cancellation token to observe while waiting for the event handle to be signaled.</param>
        /// <returns>A Task&lt;bool&gt; that will complete with a result of true when the event handle is signaled and false when the timeout expires.</returns>
        public static async Task<bool> WaitOneAsync(
            this WaitHandle handle,
            int millisecondsTimeout,
            CancellationToken cancellationToken)
        {
            // Register a callback that signals the TCS when the WaitHandle is signaled.
            RegisteredWaitHandle registeredHandle = null;
            // A default registration disposes as a no-op, so the finally block is valid if an
            // earlier step throws.
            CancellationTokenRegistration tokenRegistration = default;
            try
            {
                var tcs = new TaskCompletionSource<bool>();
                // The callback runs at most once, setting true when signaled and false on timeout.
                // For an AutoResetEvent the completed wait consumes the signal, just as WaitOne
                // would.
                registeredHandle = ThreadPool.RegisterWaitForSingleObject(
                    handle,
                    (state, timedOut) => ((TaskCompletionSource<bool>)state).TrySetResult(!timedOut),
                    tcs,
                    millisecondsTimeout,
                    true);

                // An already cancelled token runs this callback right away. Whichever outcome
                // comes first wins, and later Try calls do nothing.
                tokenRegistration = cancellationToken.Register(
                    state => ((TaskCompletionSource<bool>)state).TrySetCanceled(),
                    tcs);
                // Cancellation is rethrown here as TaskCanceledException.
                return await tcs.Task.ConfigureAwait(false);
            }
            finally
            {
                // After cancellation the wait may still be pending. Unregistering stops the thread
                // pool from watching the handle.
                registeredHandle?.Unregister(null);
                // Removes the callback so the token no longer holds this task.
                tokenRegistration.Dispose();
            }
        }

        /// <summary>
        /// Asynchronously waits for the specified <see cref="WaitHandle"/> to be signaled.
        /// </summary>
        /// <param name="handle">The <see cref="WaitHandle"/> to wait for.</param>
        /// <param name="millisecondsTimeout">
        /// The number of milliseconds to wait before timing out.
        /// Specify -1 to wait indefinitely.
        /// </param>
        /// <returns>A Task&lt;bool&gt; that will complete with a result of true when the event handle is signaled and false when the timeout expires.</returns>
        public static async Task<bool> WaitOneAsync(
            this WaitHandle handle,
            int millisecondsTimeout)
        {
            // Register a callback that signals the TCS when the WaitHandle is signaled.
            RegisteredWaitHandle registeredHandle = null;
            try
            {
                var tcs = new TaskCompletionSource<bool>();
                // The TimeSpan overloads truncate to whole milliseconds, and
                // Timeout.InfiniteTimeSpan arrives as -1.
                registeredHandle = ThreadPool.RegisterWaitForSingleObject(
                    handle,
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
        /// Asynchronously waits for the specified <see cref="WaitHandle"/> to be signaled.
        /// </summary>
        /// <param name="handle">The <see cref="WaitHandle"/> to wait for.</param>
        /// <param name="timeout">
        /// The  <see cref="TimeSpan"/> to wait before timing out.
        /// </param>
        /// <param name="cancellationToken">A cancellation token to observe while waiting for the event handle to be signaled.</param>
        /// <returns>A Task&lt;bool&gt; that will complete with a result of true when the event handle is signaled and false when the timeout expires.</returns>
        public static Task<bool> WaitOneAsync(
            this WaitHandle handle,
            TimeSpan timeout,
            CancellationToken cancellationToken) => handle.WaitOneAsync((int)timeout.TotalMilliseconds, cancellationToken);

        /// <summary>
        /// Asynchronously waits for the specified <see cref="WaitHandle"/> to be signaled.
        /// </summary>
        /// <param name="handle">The <see cref="WaitHandle"/> to wait for.</param>
        /// <param name="timeout">
        /// The <see cref="TimeSpan"/> to wait before timing out.
        /// </param>
        /// <returns>A Task&lt;bool&gt; that will complete with a result of true when the event handle is signaled and false when the timeout expires.</returns>
        public static Task<bool> WaitOneAsync(
            this WaitHandle handle,
            TimeSpan timeout) => handle.WaitOneAsync((int)timeout.TotalMilliseconds);

        /// <summary>
        /// Asynchronously waits for the specified <see cref="WaitHandle"/> to be signaled.
        /// </summary>
        /// <param name="handle">The <see cref="WaitHandle"/> to wait for.</param>
        /// <param name="cancellationToken">A cancellation token to observe while waiting for the event handle to be signaled.</param>
        /// <returns>A Task&lt;bool&gt; that will complete with a result of true when the event handle is signaled and false when the timeout expires.</returns>
        public static Task<bool> WaitOneAsync(
            this WaitHandle handle,
            CancellationToken cancellationToken) => handle.WaitOneAsync(-1, cancellationToken);

        /// <summary>
        /// Asynchronously waits for the specified <see cref="WaitHandle"/> to be signaled.
        /// </summary>
        /// <param name="handle">The <see cref="WaitHandle"/> to wait for.</param>
        /// <returns>A Task&lt;bool&gt; that will complete with a result of true when the event handle is signaled and false when the timeout expires.</returns>
        public static Task<bool> WaitOneAsync(this WaitHandle handle) => handle.WaitOneAsync(-1);
    }
}
