/*
 * Event arguments that let handlers register asynchronous work. Each HandleAsync call holds a
 * deferral until its work ends and stashes any exception instead of throwing it. WaitForHandlers,
 * called by the raiser after invoking the handlers, waits for all deferrals and then reports the
 * stashed errors.
 */
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace System;

public class AsyncEventArgs : EventArgs
{
#region Fields

  private readonly AsyncEventDeferralSource _deferrals = new();
  private readonly object _errorsLock = new();

  private List<Exception>? _errors;

#endregion Fields

#region Public Methods

  public async Task HandleAsync(Func<Task> work)
  {
    // The deferral is taken before the first await, so work started inside a synchronous handler
    // is counted before the raiser begins waiting.
    using var _ = _deferrals.DeferCompletion();
    try
    {
      await work().ConfigureAwait(continueOnCapturedContext: false);
    }
    catch (Exception error)
    {
      StashError(error);
    }
  }

  public async Task HandleAsync(Action work)
  {
    using var _ = _deferrals.DeferCompletion();
    try
    {
      await Task.Run(work).ConfigureAwait(continueOnCapturedContext: false);
    }
    catch (Exception error)
    {
      StashError(error);
    }
  }

  /// <summary>The event source will call this to await the handlers.</summary>
  public async Task WaitForHandlers(CancellationToken cancellationToken = new())
  {
    await _deferrals.WaitForCompletion(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
    if (_errors is null) return;
    // A single error is rethrown with its original stack trace; two or more are wrapped in one
    // AggregateException.
    if (_errors.Count == 1)
    {
      ExceptionDispatchInfo.Capture(_errors[0]).Throw();
      return;
    }

    throw new AggregateException("An exception was thrown by one or more event handlers", _errors);
  }

#endregion Public Methods

#region Private Methods

  private void StashError(Exception error)
  {
    // Handlers can fail concurrently on different threads, so additions are locked; the list is
    // only created on the first error.
    lock (_errorsLock)
    {
      _errors ??= new List<Exception>();
      _errors.Add(error);
    }
  }

#endregion Private Methods
}
