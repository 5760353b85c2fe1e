using System.Diagnostics.CodeAnalysis;

namespace EvsaLix.Extensions;

/// <summary>
/// Represents a simple mechanism you can use to spin while waiting for a condition
/// but uses an async/await version of Task.Delay provided to get around the long
/// standing issue with Thread.Sleep in Windows. Note: This will chew up Tasks, so,
/// it shouldn't be used in integral parts of an operation (that is, you never really
/// want to use this for business logic). The typical use case should be to help perform
/// testing or waiting for something in a blocking context.
/// </summary>
public static class AsyncSpinWait
{
    /// <summary>
    /// Waits asynchronously using Task.Delay while evaluating the predicate
    /// provided. The wait continues until the predicate succeeds, the optional
    /// timeout elapses or the optional cancellation token is cancelled. The default
    /// delay between evaluations is 20ms.
    /// </summary>
    /// <param name="predicate">
    /// The predicate function that indicates whether the wait is over.
    /// </param>
    /// <param name="cancellationToken">An optional token that cancels the wait.</param>
    /// <param name="timeout">An optional timeout; infinite when not given.</param>
    /// <param name="spinTime">An optional delay between evaluations.</param>
    public static async ValueTask<bool> SpinUntil(
        Func<Task<bool>> predicate,
        CancellationToken? cancellationToken = null,
        TimeSpan? timeout = null,
        TimeSpan? spinTime = null)
    {
        // The predicate is checked once before any delay, so an already true condition returns at
        // once without waiting.
        if (predicate == null)
        {
            throw new ArgumentNullException(nameof(predicate));
        }

        var predicateResult = await predicate().ConfigureAwait(false);
        if (predicateResult)
        {
            return true;
        }

        spinTime = spinTime ?? TimeSpan.FromMilliseconds(20);
        timeout = timeout ?? Timeout.InfiniteTimeSpan;
        // Compares against the infinite marker (-1 ms); any other value, including zero or
        // negative, takes the timed path.
        if (Math.Abs(timeout.Value.TotalMilliseconds - Timeout.InfiniteTimeSpan.TotalMilliseconds) < double.Epsilon)
        {
            return await NoTimeoutSpinWait(cancellationToken, spinTime, predicate)
                .ConfigureAwait(false);
        }

        return await TimeoutSpinWait(cancellationToken, spinTime.Value, timeout.Value, predicate)
            .ConfigureAwait(false);

        static async ValueTask<bool> NoTimeoutSpinWait(
            CancellationToken? cancellationToken,
            TimeSpan? spinTime,
            Func<Task<bool>> predicate)
        {
            // Without a timeout this only ends when the predicate is true or cancellation throws;
            // it never returns false.
            do
            {
                cancellationToken?.ThrowIfCancellationRequested();
                await Task.Delay(spinTime!.Value).ConfigureAwait(false);
            } while (!await predicate().ConfigureAwait(false));

            return true;
        }

        static async ValueTask<bool> TimeoutSpinWait(
            CancellationToken? cancellationToken,
            TimeSpan spinTime,
            TimeSpan timeout,
            Func<Task<bool>> predicate)
        {
            // Elapsed time is counted in spinTime steps, not measured, so predicate runtime and
            // delay overshoot are not charged. Example: timeout 100 ms and spinTime 30 ms give
            // checks after 30, 60, 90 and 120 ms.
            while (timeout.TotalMilliseconds > 0)
            {
                // Cancellation is checked only between delays; the delay itself is not cancelled
                // by the token.
                cancellationToken?.ThrowIfCancellationRequested();
                await Task.Delay(spinTime).ConfigureAwait(false);
                timeout -= spinTime;
                var predicateResult = await predicate().ConfigureAwait(false);
                if (predicateResult)
                {
                    return true;
                }
            }

            // False means the timeout ran out; a zero or negative timeout returns false after only
            // the first check.
            return false;
        }
    }

    /// <summary>
    /// Waits asynchronously using Task.Delay while evaluating the predicate
    /// provided. The wait continues until the predicate succeeds, the optional
    /// timeout elapses or the optional cancellation token is cancelled. The default
    /// delay between evaluations is 20ms.
    /// </summary>
    /// <param name="predicate">
    /// The predicate function that indicates whether the wait is over.
    /// </param>
    /// <param name="cancellationToken">An optional token that cancels the wait.</param>
    /// <param name="timeout">An optional timeout; infinite when not given.</param>
    /// <param name="spinTime">An optional delay between evaluations.</param>
    public static ValueTask<bool> SpinUntil(
        Func<bool> predicate,
        CancellationToken? cancellationToken = null,
        TimeSpan? timeout = null,
        TimeSpan? spinTime = null)
    {
        if (predicate == null)
        {
            throw new ArgumentNullException(nameof(predicate));
        }

        // The synchronous variant shares the same rules; it allocates no async state when the
        // first check succeeds.
        if (predicate())
        {
            return new ValueTask<bool>(true);
        }

        spinTime = spinTime ?? TimeSpan.FromMilliseconds(20);
        timeout = timeout ?? Timeout.InfiniteTimeSpan;
        if (Math.Abs(timeout.Value.TotalMilliseconds - Timeout.InfiniteTimeSpan.TotalMilliseconds) < double.Epsilon)
        {
            return NoTimeoutSpinWait();
        }

        return TimeoutSpinWait();

        async ValueTask<bool> NoTimeoutSpinWait()
        {
            do
            {
                cancellationToken?.ThrowIfCancellationRequested();
                await Task.Delay(spinTime!.Value).ConfigureAwait(false);
            } while (!predicate());

            return true;
        }

        async ValueTask<bool> TimeoutSpinWait()
        {
            while (timeout!.Value.TotalMilliseconds > 0)
            {
                cancellationToken?.ThrowIfCancellationRequested();
                await Task.Delay(spinTime!.Value).ConfigureAwait(false);
                // Changes the captured timeout, so each call works on its own copy of the
                // parameter.
                timeout -= spinTime;
                if (predicate())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
