/*
 * Raises an event through a caller-supplied invoker, then waits for every handler that deferred
 * completion through the arguments. Errors from both stages are merged. An invoker exception is
 * held rather than thrown, so the wait still happens.
 */
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace System;

/// <summary>Describes an AsyncEvent that can asynchronously notify multiple
/// subscribers.</summary>
public static class AsyncEvent
{
#region Public Methods

  /// <summary>Create and invoke the AsyncEvent subscribers.</summary>
  public static async Task Invoke<T>(T args, Action<T> invoker)
    where T : AsyncEventArgs
  {
    if (args is null)
      throw new ArgumentNullException(nameof(args));
    if (invoker is null)
      throw new ArgumentNullException(nameof(invoker));

    var invokeError = default(Exception);
    try
    {
      invoker(args);
    }
    catch (Exception error)
    {
      invokeError = error;
    }

    try
    {
      await args.WaitForHandlers().ConfigureAwait(false);
    }
    catch (Exception handlersError)
      when (invokeError is not null) // group multiple errors into one
    {
      // If the invoker threw X and a handler threw Y, the wait rethrows Y and both are wrapped
      // here. A handler error alone passes up unchanged because the filter is false.
      throw new AggregateException(invokeError, handlersError);
    }

    if (invokeError is not null)
      ExceptionDispatchInfo.Capture(invokeError).Throw();
  }

#endregion Public Methods
}
