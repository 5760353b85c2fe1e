namespace EvsaLix.UI.ViewModels;

using System;
using System.ComponentModel;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using EvsaLix.Extensions;
using EvsaLix.UI.Validation;
using ReactiveUI;

/// <summary>
/// Value setter only pushes into the incoming subject; the displayed value comes from
/// _valueToDisplay, not directly from the assignment.
/// </summary>
public class AsyncTwoWayProperty<TProperty> : DisposableBase, INotifyPropertyChanged
{
    private readonly Subject<TProperty> _incomingValue = new Subject<TProperty>();
    /// <summary>
    /// Created lazily and scheduled on the current thread; unobserved errors go to the ReactiveUI
    /// default exception handler.
    /// </summary>
    private readonly Lazy<ISubject<Exception>> _thrownExceptions = new(() => new ScheduledSubject<Exception>(CurrentThreadScheduler.Instance, RxApp.DefaultExceptionHandler));

    public IObservable<Exception> Errored => _thrownExceptions.Value;

    private bool _settingValue;
    private TProperty _valueToDisplay;

    public event PropertyChangedEventHandler? PropertyChanged;

    public TProperty Value
    {
        get { return _valueToDisplay; }
        set
        {
            // Writes after disposal are dropped silently.
            if (IsDisposed)
            {
                return;
            }

            _incomingValue.OnNext(value);
        }
    }
}

/// <summary>
/// Same behaviour as the single-type version, with a separate underlying value type TValue.
/// </summary>
public class AsyncTwoWayProperty<TProperty, TValue> : DisposableBase, INotifyPropertyChanged
{
    private readonly Subject<TProperty> _incomingValue = new Subject<TProperty>();
    private readonly Lazy<ISubject<Exception>> _thrownExceptions = new(() => new ScheduledSubject<Exception>(CurrentThreadScheduler.Instance, RxApp.DefaultExceptionHandler));

    public IObservable<Exception> Errored => _thrownExceptions.Value;

    private bool _settingValue;
    private TProperty _valueToDisplay;

    public event PropertyChangedEventHandler? PropertyChanged;

    public TProperty Value
    {
        get { return _valueToDisplay; }
        set
        {
            // Writes after disposal are dropped silently, so late UI updates can't reach a
            // disposed subject.
            if (IsDisposed)
            {
                return;
            }

            _incomingValue.OnNext(value);
        }
    }
}
