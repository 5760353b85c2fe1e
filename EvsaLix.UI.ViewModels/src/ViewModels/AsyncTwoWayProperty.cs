/*
 * Binds a view model property to an external value through an optional async getter and setter.
 * Writes to Value are pushed into a subject and handled by the shared Write method. Values from
 * the source observable update the displayed value unless a write is in progress. Each display
 * raises this object's PropertyChanged and notifies the owning view model. Errors from writes and
 * from the source go to a lazily created subject, scheduled on the current thread with
 * ReactiveUI's default exception handler. The two-type form converts between the shown type and
 * the stored type.
 */
namespace EvsaLix.UI.ViewModels;

using System;
using System.ComponentModel;
using System.Reactive.Concurrency;
using System.Linq.Expressions;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using EvsaLix.Extensions;
using ReactiveUI;

public class AsyncTwoWayProperty<TProperty> : DisposableBase, INotifyPropertyChanged
{
    private readonly Subject<TProperty> _incomingValue = new Subject<TProperty>();
    /// <summary>
    /// The error subject is created only when an error occurs or Errored is first read.
    /// </summary>
    private readonly Lazy<ISubject<Exception>> _thrownExceptions = new(() => new ScheduledSubject<Exception>(CurrentThreadScheduler.Instance, RxApp.DefaultExceptionHandler));

    public IObservable<Exception> Errored => _thrownExceptions.Value;

    /// <summary>
    /// Set to true just before a changed value is handed to the setter, and cleared when the write
    /// ends. While it is true, source values are dropped so they cannot overwrite the value being
    /// written.
    /// </summary>
    private bool _settingValue;
    private TProperty _valueToDisplay;

    /// <summary>
    /// As <see cref="TwoWayProperty{TValue}"/>, with an async getter and setter; written values
    /// are handled one at a time, in the order written.
    /// </summary>
    internal AsyncTwoWayProperty(ViewModelBase viewModel, Lazy<string> propertyName, IObservable<TProperty> valueObservable, Func<Task<TProperty>>? getValue, Func<TProperty, Task>? setValue, Func<TProperty, TProperty, bool>? equalityComparer, Func<TProperty, TProperty>? coercer)
    {
        if (viewModel == null) { throw new ArgumentNullException(nameof(viewModel)); }
        if (propertyName == null) { throw new ArgumentNullException(nameof(propertyName)); }

        _incomingValue.DisposeWith(this);
        equalityComparer ??= (a, b) => Equals(a, b);

        // Identity is passed as fromProperty because the shown and stored types are the same. The
        // shown value is read through a closure at write time.
        _incomingValue.SubscribeAsync(v => AsyncTwoWayProperty.Write(v, () => _valueToDisplay, x => x, getValue, setValue, equalityComparer, coercer, s => _settingValue = s, Display, ex => _thrownExceptions.Value.OnNext(ex)))
                      .DisposeWith(this);

        valueObservable.Where(_ => !_settingValue)
                       .Subscribe(Display, ex => _thrownExceptions.Value.OnNext(ex))
                       .DisposeWith(this);

        // propertyName is Lazy, so the expression is resolved into a name on the first display.
        void Display(TProperty value)
        {
            _valueToDisplay = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            viewModel.NotifyOfPropertyChange(propertyName.Value);
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public TProperty Value
    {
        get { return _valueToDisplay; }
        set
        {
            // Writes after disposal are dropped, because the disposed subject would throw
            // ObjectDisposedException on OnNext.
            if (IsDisposed)
            {
                return;
            }

            _incomingValue.OnNext(value);
        }
    }
}

public class AsyncTwoWayProperty<TProperty, TValue> : DisposableBase, INotifyPropertyChanged
{
    private readonly Subject<TProperty> _incomingValue = new Subject<TProperty>();
    private readonly Lazy<ISubject<Exception>> _thrownExceptions = new(() => new ScheduledSubject<Exception>(CurrentThreadScheduler.Instance, RxApp.DefaultExceptionHandler));

    public IObservable<Exception> Errored => _thrownExceptions.Value;

    private bool _settingValue;
    private TProperty _valueToDisplay;

    /// <summary>
    /// As the one-type form; the view's value is converted with fromProperty before coercion and
    /// the setter, and values shown are converted with toProperty.
    /// </summary>
    internal AsyncTwoWayProperty(ViewModelBase viewModel, Lazy<string> propertyName, IObservable<TValue> valueObservable, Func<TValue, TProperty> toProperty, Func<TProperty, TValue> fromProperty, Func<Task<TValue>>? getValue, Func<TValue, Task>? setValue, Func<TValue, TValue, bool>? equalityComparer, Func<TValue, TValue>? coercer)
    {
        if (viewModel == null) { throw new ArgumentNullException(nameof(viewModel)); }
        if (propertyName == null) { throw new ArgumentNullException(nameof(propertyName)); }

        _incomingValue.DisposeWith(this);
        equalityComparer ??= (a, b) => Equals(a, b);

        // fromProperty serves twice inside Write: it converts the written value and the currently
        // shown value, so both can be compared in TValue.
        _incomingValue.SubscribeAsync(p => AsyncTwoWayProperty.Write(p, () => _valueToDisplay, fromProperty, getValue, setValue, equalityComparer, coercer, s => _settingValue = s, Display, ex => _thrownExceptions.Value.OnNext(ex)))
                      .DisposeWith(this);

        valueObservable.Where(_ => !_settingValue)
                       .Subscribe(Display, ex => _thrownExceptions.Value.OnNext(ex))
                       .DisposeWith(this);

        void Display(TValue value)
        {
            // Values from the getter or the source are converted back to the shown type before
            // they are stored and announced.
            _valueToDisplay = toProperty(value);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            viewModel.NotifyOfPropertyChange(propertyName.Value);
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public TProperty Value
    {
        get { return _valueToDisplay; }
        set
        {
            if (IsDisposed)
            {
                return;
            }

            _incomingValue.OnNext(value);
        }
    }
}

/// <summary>
/// Creates <see cref="AsyncTwoWayProperty{TProperty}"/> and
/// <see cref="AsyncTwoWayProperty{TProperty, TValue}"/> instances named after a view model property.
/// </summary>
public static class AsyncTwoWayProperty
{
    public static AsyncTwoWayProperty<TProperty, TValue> Create<TViewModel, TProperty, TValue>(TViewModel viewModel, Expression<Func<TViewModel, TProperty>> property, IObservable<TValue> propertyObservable, Func<TValue, TProperty> toProperty, Func<TProperty, TValue> fromProperty, Func<Task<TValue>> getter, Func<TValue, Task> setter, Func<TValue, TValue, bool>? equalityComparer = null, Func<TValue, TValue>? coercer = null)
        where TViewModel : ViewModelBase
    {
        // The property name is taken from the expression lazily, on the first notification.
        return new AsyncTwoWayProperty<TProperty, TValue>(viewModel, new Lazy<string>(() => property.GetPropertyName()), propertyObservable, toProperty, fromProperty, getter, setter, equalityComparer, coercer);
    }

    public static AsyncTwoWayProperty<TProperty> Create<TViewModel, TProperty>(TViewModel viewModel, Expression<Func<TViewModel, TProperty>> property, IObservable<TProperty> propertyObservable, Func<Task<TProperty>> getter, Func<TProperty, Task> setter, Func<TProperty, TProperty, bool>? equalityComparer = null, Func<TProperty, TProperty>? coercer = null)
        where TViewModel : ViewModelBase
    {
        return new AsyncTwoWayProperty<TProperty>(viewModel, new Lazy<string>(() => property.GetPropertyName()), propertyObservable, getter, setter, equalityComparer, coercer);
    }

    /// <summary>
    /// The write of both forms, as TwoWayProperty.Write does it, with an async getter and
    /// setter; <see cref="RxExtensions.SubscribeAsync"/> runs one write at a time.
    /// </summary>
    internal static async Task Write<TProperty, TValue>(TProperty written, Func<TProperty> shown, Func<TProperty, TValue> fromProperty, Func<Task<TValue>>? getValue, Func<TValue, Task>? setValue, Func<TValue, TValue, bool> equalityComparer, Func<TValue, TValue>? coercer, Action<bool> setting, Action<TValue> display, Action<Exception> onError)
    {
        // Example: shown 4, written 4 gives equal values, so the setter is skipped and the value
        // is still redisplayed, from the getter if one exists. Written 5 raises the flag, awaits
        // the setter, then displays the getter's result or 5.
        try
        {
            var value = fromProperty(written);
            value = coercer != null ? coercer(value) : value;
            // The coerced value is compared with the shown value converted to TValue, not with the
            // raw written value.
            if (!equalityComparer(value, fromProperty(shown())))
            {
                setting(true);
                if (setValue != null)
                {
                    await setValue(value).ConfigureAwait(false);
                }
            }

            // After ConfigureAwait(false), display and its notifications may run on whichever
            // thread completed the awaited task.
            display(getValue != null ? await getValue().ConfigureAwait(false) : value);
        }
        catch (Exception ex)
        {
            // Errors are reported rather than rethrown, so one failed write does not stop later
            // writes.
            onError(ex);
        }
        finally
        {
            // The flag is cleared on every exit, including when it was never set or the setter
            // threw.
            setting(false);
        }
    }
}
