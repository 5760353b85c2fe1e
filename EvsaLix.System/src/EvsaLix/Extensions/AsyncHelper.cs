using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace EvsaLix.Extensions;

/// <summary>
/// Contains helpers used with async tasks, such as running tasks
/// synchronously when absolutely required.
/// </summary>
public static class AsyncHelper
{
    /// <summary>
    /// Work is started on the default scheduler rather than the caller's, so continuations inside
    /// the delegate do not need the blocked caller's synchronization context.
    /// </summary>
    private static readonly TaskFactory TaskFactory =
        new(CancellationToken.None,
            TaskCreationOptions.None,
            TaskContinuationOptions.None,
            TaskScheduler.Default);

    /// <summary>
    /// Blocks until the ValueTask finishes; exceptions surface unwrapped through GetResult instead
    /// of as an AggregateException.
    /// </summary>
    public static void RunSync(Func<ValueTask> valueTask)
    {
        TaskFactory.StartNew(() =>
            {
#pragma warning disable IDE0009
                // ReSharper disable once CA2012
                return valueTask().AsTask();
#pragma warning restore IDE0009
            })
            .Unwrap()
            .GetAwaiter()
            .GetResult();
    }

    /// <summary>
    /// Blocks until the task finishes; exceptions surface unwrapped.
    /// </summary>
    public static void RunSync(Func<Task> task) =>
        TaskFactory.StartNew(task)
            .Unwrap()
            .GetAwaiter()
            .GetResult();

    public static TResult RunSync<TResult>(Func<ValueTask<TResult>> valueTask) =>
        TaskFactory.StartNew(() =>
            {
#pragma warning disable IDE0009
                // ReSharper disable once CA2012
                return valueTask().AsTask();
#pragma warning restore IDE0009
            })
            .Unwrap()
            .GetAwaiter()
            .GetResult();
}
