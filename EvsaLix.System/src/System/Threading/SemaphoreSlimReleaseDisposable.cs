namespace System.Threading
{
    /// <summary>
    /// Provides an <see cref="IDisposable"/> wrapper around a <see cref="SemaphoreSlim"/>
    /// to ensure the underlying <see cref="SemaphoreSlim"/> is released.
    /// </summary>
    internal sealed class SemaphoreSlimReleaseDisposable : IDisposable
    {
        private readonly SemaphoreSlim _semaphore;
        private int _disposed = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="SemaphoreSlimReleaseDisposable" /> class.
        /// </summary>
        /// <param name="semaphore">The semaphore.</param>
        /// <exception cref="System.ArgumentNullException">Throws when the semaphore is null.</exception>
        public SemaphoreSlimReleaseDisposable(SemaphoreSlim semaphore)
        {
            _semaphore = semaphore ?? throw new ArgumentNullException(nameof(semaphore));
        }

        /// <summary>
        /// Releases the underlying semaphore.
        /// </summary>
        public void Dispose()
        {
            // Only the first caller sees 0 and releases. A repeated or concurrent Dispose cannot
            // release twice or exceed the semaphore's maximum count.
            var originalValue = Interlocked.Exchange(ref _disposed, 1);

            if (originalValue != 0)
                return;

            _semaphore.Release();
        }
    }
}
