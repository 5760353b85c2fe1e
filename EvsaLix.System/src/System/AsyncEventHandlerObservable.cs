/*
 * Turns add and remove handler delegates into observables. Subscribing attaches a handler,
 * disposing the subscription detaches it, and each raised event's arguments are projected into a
 * value. The overloads differ in projecting synchronously, through a task, or to Unit.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace System;

public static class AsyncEventHandlerObservable
{
  public static IObservable<TValue> Create<TArgs, TValue>(Action<AsyncEventHandler<TArgs>> addHandler,
    Action<AsyncEventHandler<TArgs>> removeHandler, Func<TArgs, TValue> selector, Func<TValue>? startWith = null)
    where TArgs : AsyncEventArgs
  {
    if (addHandler is null) throw new ArgumentNullException(nameof(addHandler));
    if (removeHandler is null) throw new ArgumentNullException(nameof(removeHandler));
    if (selector == null) throw new ArgumentNullException(nameof(selector));

    var eventObservable =
      Observable.FromEventPattern<AsyncEventHandler<TArgs>, TArgs>(addHandler, removeHandler)
        .Select(pattern => selector(pattern.EventArgs));

    // startWith is invoked once here, when Create runs, so every subscriber receives that same
    // first value rather than one computed at subscription time.
    return startWith == null
      ? eventObservable
      : eventObservable.StartWith(startWith());
  }

  public static IObservable<TValue> Create<TArgs, TValue>(Action<AsyncEventHandler<TArgs>> addHandler,
    Action<AsyncEventHandler<TArgs>> removeHandler, Func<TArgs, Task<TValue>> selector, Func<TValue>? startWith = null)
    where TArgs : AsyncEventArgs
  {
    if (addHandler is null) throw new ArgumentNullException(nameof(addHandler));
    if (removeHandler is null) throw new ArgumentNullException(nameof(removeHandler));
    if (selector == null) throw new ArgumentNullException(nameof(selector));

    // SelectMany flattens each projection task, so values are emitted as tasks complete. They can
    // come out of event order when a later task finishes first.
    var eventObservable =
      Observable.FromEventPattern<AsyncEventHandler<TArgs>, TArgs>(addHandler, removeHandler)
        .SelectMany(pattern => selector(pattern.EventArgs));

    return startWith == null
      ? eventObservable
      : eventObservable.StartWith(startWith());
  }

  public static IObservable<Unit> Create(Action<AsyncEventHandler> addHandler, Action<AsyncEventHandler> removeHandler)
  {
    // Each event yields Unit.Default, so subscribers learn only that it fired.
    return Observable.FromEventPattern<AsyncEventHandler, AsyncEventArgs>(addHandler, removeHandler)
      .Select(_ => Unit.Default);
  }
}
