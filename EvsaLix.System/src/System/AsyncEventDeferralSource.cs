/*
 * Tracks outstanding handler work with a countdown that starts at one. Each deferral adds a count
 * and removes it when disposed. WaitForCompletion removes the initial count, so its wait can
 * finish only once every open deferral has been disposed.
 */
using System.Threading;
using System.Threading.Tasks;

namespace System;

internal sealed class AsyncEventDeferralSource
{
#region Public Methods

  public IDisposable DeferCompletion()
  {
    return new EventDeferral(_count);
  }

  public Task WaitForCompletion(CancellationToken cancellationToken = new())
  {
#pragma warning disable VSTHRD103 // Call async methods when in an async method
#pragma warning disable VSTHRD110 // Observe result of async calls
    _count.Signal();
    return _count.WaitAsync(cancellationToken);
#pragma warning restore VSTHRD103 // Call async methods when in an async method
#pragma warning restore VSTHRD110 // Observe result of async calls
  }

#endregion Public Methods

  #region Fields

  /// <summary>
  /// The initial count of one keeps the countdown from reaching zero while deferrals are still
  /// being taken.
  /// </summary>
  private readonly AsyncCountdownEvent _count = new AsyncCountdownEvent(1);

  #endregion Fields

  #region Nested type: EventDeferral

  private sealed class EventDeferral : IDisposable
  {
    #region Fields

    private AsyncCountdownEvent _count;

    #endregion Fields

    #region Constructors and Destructors

    public EventDeferral(AsyncCountdownEvent count)
    {
      _count = count;
      _count.AddCount();
    }

    #endregion Constructors and Destructors

    void IDisposable.Dispose()
    {
#pragma warning disable VSTHRD110 // Observe result of async calls
      // Clearing the reference after the first signal makes later Dispose calls do nothing, so one
      // deferral never removes two counts.
      if (_count is null)
        return;
      _count.Signal();
      _count = null;
#pragma warning restore VSTHRD110 // Observe result of async calls
    }
  }

  #endregion Nested type: EventDeferral
}
