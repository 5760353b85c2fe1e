using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace System.Threading.Tasks;
/// <summary>
///     Extensions for <see cref="Task" />
/// </summary>
/// <seealso>
///     <cref>https://source.dot.net/#System.Private.CoreLib/Common/src/System/Threading/Tasks/TaskExtensions.cs</cref>
/// </seealso>
public static class TaskExtensions
{
    /// <summary>
    ///     Forgets the specified task.
    /// </summary>
    /// <param name="task">The task.</param>
    /// <exception cref="ArgumentNullException">task</exception>
    public static void Forget(this Task task)
    {
        // A null task is rejected here, before the continuation is attached, so the caller gets
        // the argument error rather than one raised from deeper inside.
        if (task == null) throw new ArgumentNullException(nameof(task));

        // wires up the callback, but doesn't wait for it.
        Forget(task, t => { try { t.Wait(); } catch { } });
    }

    /// <summary>
    /// Forgets the specified task.
    /// </summary>
    /// <param name="task">The task.</param>
    public static void Forget(this ValueTask task)
    {
        // wires up the callback, but doesn't wait for it.
        Forget(task.AsTask(), t => { try { t.Wait(); } catch { } });
    }

    /// <summary>
    /// Utility for waiting on async methods.
    /// <see href="https://stackoverflow.com/questions/17284517/is-taskresult-the-same-as-getawaiter-getresult">Context</see>
    /// </summary>
    /// <param name="task">The task.</param>
    /// <exception cref="ArgumentNullException">task</exception>
    public static void WaitAndUnwrapException(this Task task)
    {
        if (task == null) throw new ArgumentNullException(nameof(task));

        // GetAwaiter().GetResult() rethrows the task's own exception rather than wrapping it in an
        // AggregateException as Wait or Result would.
        task.GetAwaiter().GetResult();
    }

    /// <summary>
    /// Obtains a task thats completes once a cancellation token is signaled or another task completes, whichever happens first.
    /// </summary>
    /// <param name="this">The task to track for completion.</param>
    /// <param name="cancellationToken">The cancellation token to track for cancellation.</param>
    /// <returns>A task representing the completion of either the source or the cancellation token, whichever comes first.</returns>
    /// <remarks>
    /// URL: https://source.dot.net/#System.Private.CoreLib/Common/src/System/Threading/Tasks/TaskExtensions.cs,4bc7f8d3d7ad995f
    /// <para />
    /// This method has no impact on the underlying work. If the underlying source task or
    ///     long-running work should be canceled upon cancellation of the provided token, a CancellationToken
    ///     specific to the operations should be created and registered with cancellation to use with that
    ///     operation instead.  This method simply allows an asynchronous method (e.g. awaiting a task) to
    ///     be canceled in the event you would otherwise need to wait on the task.
    /// <para />
    /// This method is intended to enable cancelation of waiting on an operation. If you want cancelation of the
    ///     actual operation, CancellationToken provides that and should be utilized throughout the operation.
    /// </remarks>
    /// <seealso href="">https://raw.githubusercontent.com/aspnet/AspNetCore/master/src/Shared/TaskCache.cs</seealso>
    public static Task WaitAsync(this Task @this, CancellationToken cancellationToken)
    {
        if (@this == null)
            throw new ArgumentNullException(nameof(@this));
        // A token that can never be signaled cannot end the wait early, so the original task is
        // returned and no extra task is allocated.
        if (!cancellationToken.CanBeCanceled) // isn't cancelable, return the existing task.
            return @this;

        // A token that is already signaled yields a canceled task at once, and the source task is
        // not examined at all.
        return cancellationToken.IsCancellationRequested switch
        {
            true => Task.FromCanceled(cancellationToken), // This task is signaled, can just return it.
            _ => DoWaitAsync(@this, cancellationToken)
        };
    }

    private static async Task DoWaitAsync(Task task, CancellationToken cancellationToken)
    {
        using var cancelTaskSource = new CancellationTokenTaskSource<object>(cancellationToken);
        // The inner await picks whichever task finished first. The outer await then rethrows that
        // task's fault or cancellation. Disposing the source afterwards detaches it from the
        // token.
        await (await Task.WhenAny(task, cancelTaskSource.Task).ConfigureAwait(false)).ConfigureAwait(false);
    }

    /// <summary>
    /// Obtains a task thats completes once a cancellation token is signaled or another task completes, whichever happens first.
    /// <para />
    /// See the paragraph remarks for details.
    /// </summary>
    /// <typeparam name="TResult">The results of the task.</typeparam>
    /// <param name="this">The task to track for completion.</param>
    /// <param name="cancellationToken">The cancellation token to track for cancellation.</param>
    /// <returns>
    /// A task representing the completion of either the source or the cancellation token, whichever comes first.
    /// </returns>
    /// <remarks>
    /// URL: https://source.dot.net/#System.Private.CoreLib/Common/src/System/Threading/Tasks/TaskExtensions.cs,4bc7f8d3d7ad995f
    /// <para />
    /// This method has no impact on the underlying work. If the underlying source task or
    ///     long-running work should be canceled upon cancellation of the provided token, a CancellationToken
    ///     specific to the operations should be created and registered with cancellation to use with that
    ///     operation instead.  This method simply allows an asynchronous method (e.g. awaiting a task) to
    ///     be canceled in the event you would otherwise need to wait on the task.
    /// <para />
    /// This method is intended to enable cancelation of waiting on an operation. If you want cancelation of the
    ///     actual operation, CancellationToken provides that and should be utilized throughout the operation.
    /// </remarks>
    /// <seealso href="">https://raw.githubusercontent.com/aspnet/AspNetCore/master/src/Shared/TaskCache.cs</seealso>
    public static Task<TResult> WaitAsync<TResult>(this Task<TResult> @this, CancellationToken cancellationToken)
    {
        if (@this == null)
            throw new ArgumentNullException(nameof(@this));
        if (!cancellationToken.CanBeCanceled) // isn't cancelable, return the existing task.
            return @this;

        return cancellationToken.IsCancellationRequested switch
        {
            true => Task.FromCanceled<TResult>(cancellationToken), // This task is signaled, can just return it.
            _ => DoWaitAsync(@this, cancellationToken)
        };
    }

    /// <summary>
    /// This is the generic form of the same race. If the source wins, its result is returned; if
    /// the token wins, cancellation is raised.
    /// </summary>
    private static async Task<TResult> DoWaitAsync<TResult>(Task<TResult> task, CancellationToken cancellationToken)
    {
        using var cancelTaskSource = new CancellationTokenTaskSource<TResult>(cancellationToken);
        return await (await Task.WhenAny(task, cancelTaskSource.Task).ConfigureAwait(false)).ConfigureAwait(false);
    }

    /// <summary>
    /// Awaits the task with a timeout.
    /// </summary>
    /// <param name="task">The task to wait on.</param>
    /// <param name="timeout">The timeout to wait.</param>
    public static async Task AwaitWithTimeout(this Task task, TimeSpan timeout)
    {
        // The delay is never canceled, so its timer keeps running until the timeout passes even
        // when the task finishes first. If the task wins, it is awaited so that its fault or
        // cancellation is rethrown.
        var resultTask = await Task.WhenAny(task, Task.Delay(timeout)).ConfigureAwait(false);
        // The task may go on running after the timeout. Only the wait is abandoned.
        if (resultTask != task)
            throw new TimeoutException("Timed out waiting awaiting the task");
        await task.ConfigureAwait(false);
    }

    /// <summary>
    /// Utility for waiting on async methods.
    /// <see href="https://stackoverflow.com/questions/17284517/is-taskresult-the-same-as-getawaiter-getresult">Context</see>
    /// </summary>
    /// <param name="task">The task.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <exception cref="ArgumentNullException">task</exception>
    public static void WaitAndUnwrapException(this Task task, CancellationToken cancellationToken)
    {
        if (task == null) throw new ArgumentNullException(nameof(task));

        // Wait(token) wraps task faults in an AggregateException. If the token fires first, it
        // throws OperationCanceledException directly, and that is not caught here.
        try
        { task.Wait(cancellationToken); }
        catch (AggregateException ex)
        { throw PrepareForRethrow(ex.InnerException!); }
    }


    /// <summary>
    /// Utility for waiting on async methods.
    /// <see href="https://stackoverflow.com/questions/17284517/is-taskresult-the-same-as-getawaiter-getresult">Context</see>
    /// </summary>
    /// <typeparam name="TResult">The type of the t result.</typeparam>
    /// <param name="task">The task.</param>
    /// <exception cref="ArgumentNullException">task</exception>
    public static TResult WaitAndUnwrapException<TResult>(this Task<TResult> task)
    {
        if (task == null) throw new ArgumentNullException(nameof(task));

        return task.GetAwaiter().GetResult();
    }

    /// <summary>
    /// Utility for waiting on async methods.
    /// <see href="https://stackoverflow.com/questions/17284517/is-taskresult-the-same-as-getawaiter-getresult">Context</see>
    /// </summary>
    /// <typeparam name="TResult">The type of the t result.</typeparam>
    /// <param name="task">The task.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <exception cref="ArgumentNullException">task</exception>
    public static TResult WaitAndUnwrapException<TResult>(this Task<TResult> task, CancellationToken cancellationToken)
    {
        if (task == null) throw new ArgumentNullException(nameof(task));

        try
        {
            // Once Wait returns, the task has completed successfully, so Result does not block and
            // does not throw.
            task.Wait(cancellationToken);
            return task.Result;
        }
        catch (AggregateException ex)
        { throw PrepareForRethrow(ex.InnerException!); }
    }

    /// <summary>
    /// Capture().Throw() always throws, so the return statement is never reached. It exists only so
    /// callers can write "throw PrepareForRethrow(ex)" and satisfy the compiler's flow analysis.
    /// </summary>
    public static Exception PrepareForRethrow(Exception exception)
    {
        ExceptionDispatchInfo.Capture(exception).Throw();

        return exception;
    }

    /// <summary>
    ///     Forgets the specified task.
    /// </summary>
    /// <param name="task">The task.</param>
    /// <param name="errorHandler">The error handler.</param>
    /// <exception cref="ArgumentNullException">
    ///     task
    ///     or
    ///     errorHandler
    /// </exception>
    public static void Forget(this Task task, Action<Task> errorHandler)
    {
        if (task == null)
            throw new ArgumentNullException(nameof(task));

        if (errorHandler == null)
            throw new ArgumentNullException(nameof(errorHandler));

        // NotOnRanToCompletion runs the handler only for faulted or canceled tasks.
        // ExecuteSynchronously runs it on the thread that completes the task, and the default
        // scheduler keeps it off any ambient scheduler.
        task.ContinueWith(errorHandler, CancellationToken.None, TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
    }

    /// <summary>
    ///     Waits on a specified task until it actually completes or a cancellation token is triggered.
    /// </summary>
    /// <param name="task"></param>
    /// <param name="timeout">The timeout.</param>
    /// <returns>False if the wait timed out - else returns true</returns>
    public static bool WaitAndHandleCancellation(this Task task, TimeSpan timeout)
    {
        if (task == null)
            throw new ArgumentNullException(nameof(task));

        try
        {
            // Wait(timeout) returns false on timeout without throwing. The task keeps running.
            return task.Wait(timeout);
        }
        catch (AggregateException ag)
        {
            // Handle rethrows a new AggregateException if any inner exception is not an
            // OperationCanceledException. So only a pure cancellation reaches the return of true
            // below.
            ag.Handle(exception => exception is OperationCanceledException);
        }
        catch (OperationCanceledException)
        { }

        // A canceled task counts as completed, so true is returned, the same as for success.
        return true;
    }

    /// <summary>
    /// Waits the and handle cancellation.
    /// </summary>
    /// <param name="task">The task.</param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException">task</exception>
    public static void WaitAndHandleCancellation(this Task task)
    {
        if (task == null)
            throw new ArgumentNullException(nameof(task));

        try
        {
            task.Wait();
        }
        catch (AggregateException ag)
        {
            // Cancellation is swallowed. Any other fault is rethrown, wrapped in an
            // AggregateException that holds only the unhandled inner exceptions.
            ag.Handle(exception => exception is OperationCanceledException);
        }
        catch (OperationCanceledException)
        { }
    }

    /// <summary>
    /// Waits the and handle cancellation.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="task">The task.</param>
    /// <exception cref="ArgumentNullException">task</exception>
    public static void WaitAndHandleCancellation<T>(this Task<T> task)
    {
        if (task == null)
            throw new ArgumentNullException(nameof(task));

        try
        {
            task.Wait();
        }
        catch (AggregateException ag)
        {
            // The result is not read. Only faults are inspected, and cancellations are discarded.
            ag.Handle(exception =>
                       {
                           if (exception is OperationCanceledException) return true;
                           return false;
                       });
        }
        catch (OperationCanceledException)
        { }
    }

    /// <summary>
    /// Waits the and handle cancellation.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="task">The task.</param>
    /// <param name="timeout">The timeout.</param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException">task</exception>
    public static bool WaitAndHandleCancellation<T>(this Task<T> task, TimeSpan timeout)
    {
        if (task == null)
            throw new ArgumentNullException(nameof(task));

        try
        {
            return task.Wait(timeout);
        }
        catch (AggregateException ag)
        {
            ag.Handle(exception =>
                       {
                           if (exception is OperationCanceledException) return true;
                           return false;
                       });
        }
        catch (OperationCanceledException)
        { }

        // This is reached only after a handled cancellation, which is reported as completion, not
        // as a timeout.
        return true;
    }

    /// <summary>
    /// Waits on the task, throwing an <see cref="OperationCanceledException"/> if the cancellation token is signaled first.
    /// </summary>
    /// <param name="task"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="OperationCanceledException"></exception>
    public static async Task<T> WithCancellation<T>(this Task<T> task, CancellationToken cancellationToken)
    {
        if (task == null)
            throw new ArgumentNullException(nameof(task));

        // This source completes only through the token registration below. A token that can never
        // be signaled therefore just waits for the task.
        var tcs = new TaskCompletionSource<bool>();
        // The registration is disposed when the method exits, so the callback does not outlive
        // this wait. If the token is already signaled, Register runs the callback at once.
        using var reg = cancellationToken.Register(s => ((TaskCompletionSource<bool>)s!).TrySetResult(true), tcs);
        // If both tasks are complete, WhenAny returns the first one in argument order, so a task
        // that has already finished wins over a token that has already fired.
        if (task != await Task.WhenAny(task, tcs.Task).ConfigureAwait(false))
        {
            throw new OperationCanceledException(cancellationToken);
        }

        // Awaiting again yields the result, or rethrows the task's unwrapped exception.
        return await task.ConfigureAwait(false);
    }

    /// <summary>
    /// Aggregates the tasks.
    /// </summary>
    /// <param name="tasks"></param>
    /// <returns></returns>
    public static async ValueTask WhenAll(this System.Collections.Generic.IEnumerable<ValueTask> tasks)
    {
        var notCompletedTasks = new System.Collections.Generic.List<Task>();

        // sort through the tasks
        foreach (var task in tasks)
        {
            // Tasks that have already succeeded are skipped, so no Task is allocated for them.
            // Faulted or canceled ones are still awaited, so their errors surface.
            if (!task.IsCompletedSuccessfully)
                notCompletedTasks.Add(task.AsTask());
        }

        // If every task has already succeeded, the method returns synchronously without calling
        // WhenAll.
        if (notCompletedTasks.IsEmpty())
            return;

        await Task.WhenAll(notCompletedTasks).ConfigureAwait(false);
    }

    /// <summary>
    /// Aggregates the task.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="tasks"></param>
    /// <returns></returns>
    public static async ValueTask<System.Collections.Generic.IReadOnlyCollection<T>> WhenAll<T>(this System.Collections.Generic.IEnumerable<ValueTask<T>> tasks)
    {
        var results = new System.Collections.Generic.List<T>();
        var notCompletedTasks = new System.Collections.Generic.List<Task<T>>();

        // sort through the tasks
        foreach (var task in tasks)
        {
            // Results keep input order: once a task is pending, every later task waits with it.
            if (task.IsCompletedSuccessfully && notCompletedTasks.IsEmpty())
                results.Add(task.Result);
            else
                notCompletedTasks.Add(task.AsTask());
        }

        if (notCompletedTasks.IsEmpty())
            return results;

        // WhenAll returns results in the order of the pending list, after the values already
        // collected.
        results.AddRange(await Task.WhenAll(notCompletedTasks).ConfigureAwait(false));

        return results;
    }
}
