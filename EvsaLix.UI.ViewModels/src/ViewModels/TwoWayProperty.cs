/*
 * Binds a view-facing Value to a model property reached through a getter, a setter and an
 * observable of its changes. Writes to Value go through a subject into the shared
 * TwoWayProperty.Write, which converts, coerces, compares, calls the setter and displays the
 * result. The source observable displays its values directly, except while a setter call is in
 * progress. Each display raises PropertyChanged for Value here and for the named property on the
 * owning view model. The two-type form adds conversions between the view type and the model type.
 */
using EvsaLix.Extensions;
using ReactiveUI;
using System;
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace EvsaLix.UI.ViewModels
{
    public class TwoWayProperty<TValue> : DisposableBase, INotifyPropertyChanged
    {
        private readonly Subject<TValue> _incomingValue;
        private readonly Lazy<ISubject<Exception>> _thrownExceptions;
        /// <summary>
        /// True only during Write, from just before the setter call until its finally. Source
        /// values arriving then are dropped, so the getter's read-back is what shows.
        /// </summary>
        private bool _settingValue;
        private TValue _valueToDisplay;

        /// <summary>
        /// A value written to <see cref="Value"/> is coerced and, unless it equals the value shown,
        /// handed to the setter; the value shown then becomes what the getter reads back (the
        /// written value when there is no getter). Source values are shown as they come, except
        /// those raised while the setter runs. Errors of the setter, getter or source go to
        /// <see cref="Errored"/>.
        /// </summary>
        internal TwoWayProperty(ViewModelBase viewModel, Lazy<string> propertyName, IObservable<TValue> valueObservable, Func<TValue> getValue, Action<TValue> setValue, Func<TValue, TValue, bool> equalityComparer, Func<TValue, TValue> coercer)
        {
            if (viewModel == null) { throw new ArgumentNullException(nameof(viewModel)); }
            if (propertyName == null) { throw new ArgumentNullException(nameof(propertyName)); }

            _incomingValue = new Subject<TValue>().DisposeWith(this);
            // Created only when Errored is read or an error is raised. Errors that have no
            // subscriber to Errored are passed to RxApp.DefaultExceptionHandler.
            _thrownExceptions = new Lazy<ISubject<Exception>>(() => new ScheduledSubject<Exception>(CurrentThreadScheduler.Instance, RxApp.DefaultExceptionHandler));
            // Without a comparer, values are compared with object.Equals, so a reference type
            // without an override compares by identity.
            equalityComparer ??= (a, b) => Equals(a, b);

            // The one-type form passes identity as the conversion, so written and shown values are
            // compared as they are.
            _incomingValue.Subscribe(v => TwoWayProperty.Write(v, () => _valueToDisplay, x => x, getValue, setValue, equalityComparer, coercer, s => _settingValue = s, Display, ex => _thrownExceptions.Value.OnNext(ex)))
                          .DisposeWith(this);

            // An error from the source ends this subscription, as the Rx contract requires, so
            // later source values are no longer shown.
            valueObservable.Where(_ => !_settingValue)
                           .Subscribe(Display, ex => _thrownExceptions.Value.OnNext(ex))
                           .DisposeWith(this);

            // Updates the shown value and notifies both this object and the owning view model. The
            // property name is computed from the expression on the first display.
            void Display(TValue value)
            {
                _valueToDisplay = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
                viewModel.NotifyOfPropertyChange(propertyName.Value);
            }
        }

        public IObservable<Exception> Errored => _thrownExceptions.Value;

        public TValue Value
        {
            get => _valueToDisplay;
            set
            {
                // Writes after disposal are ignored, since the subject is disposed along with this
                // object.
                if (IsDisposed)
                    return;

                _incomingValue.OnNext(value);
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;
    }

    public class TwoWayProperty<TProperty, TValue> : DisposableBase, INotifyPropertyChanged
    {
        private readonly Subject<TProperty> _incomingValue;
        private readonly Lazy<ISubject<Exception>> _thrownExceptions;
        private bool _settingValue;
        private TProperty _valueToDisplay;

        /// <summary>
        /// As the one-type form; the view's value is converted with fromProperty before coercion
        /// and the setter, and values shown are converted with toProperty.
        /// </summary>
        internal TwoWayProperty(ViewModelBase viewModel, Lazy<string> propertyName, IObservable<TValue> valueObservable, Func<TValue, TProperty> toProperty, Func<TProperty, TValue> fromProperty, Func<TValue> getValue, Action<TValue> setValue, Func<TValue, TValue, bool> equalityComparer, Func<TValue, TValue> coercer)
        {
            if (viewModel == null) { throw new ArgumentNullException(nameof(viewModel)); }
            if (propertyName == null) { throw new ArgumentNullException(nameof(propertyName)); }

            _incomingValue = new Subject<TProperty>().DisposeWith(this);
            _thrownExceptions = new Lazy<ISubject<Exception>>(() => new ScheduledSubject<Exception>(CurrentThreadScheduler.Instance, RxApp.DefaultExceptionHandler));
            equalityComparer ??= (a, b) => Equals(a, b);

            _incomingValue.Subscribe(p => TwoWayProperty.Write(p, () => _valueToDisplay, fromProperty, getValue, setValue, equalityComparer, coercer, s => _settingValue = s, Display, ex => _thrownExceptions.Value.OnNext(ex)))
                          .DisposeWith(this);

            valueObservable.Where(_ => !_settingValue)
                           .Subscribe(Display, ex => _thrownExceptions.Value.OnNext(ex))
                           .DisposeWith(this);

            void Display(TValue value)
            {
                // The shown value is kept in the view type. Write converts it back with
                // fromProperty before comparing.
                _valueToDisplay = toProperty(value);
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
                viewModel.NotifyOfPropertyChange(propertyName.Value);
            }
        }

        public IObservable<Exception> Errored => _thrownExceptions.Value;

        public TProperty Value
        {
            get => _valueToDisplay;
            set
            {
                if (IsDisposed)
                    return;

                _incomingValue.OnNext(value);
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;
    }

    /// <summary>
    /// Creates <see cref="TwoWayProperty{TValue}"/> and <see cref="TwoWayProperty{TProperty, TValue}"/>
    /// instances named after a view model property.
    /// </summary>
    public static class TwoWayProperty
    {
        public static TwoWayProperty<TProperty, TValue> Create<TViewModel, TProperty, TValue>(TViewModel viewModel, Expression<Func<TViewModel, TProperty>> property, IObservable<TValue> propertyObservable, Func<TValue, TProperty> toProperty, Func<TProperty, TValue> fromProperty, Func<TValue> getter, Action<TValue> setter, Func<TValue, TValue, bool>? equalityComparer = null, Func<TValue, TValue>? coercer = null)
            where TViewModel : ViewModelBase
        {
            // The property name is read from the expression lazily, on first display, not here.
            return new TwoWayProperty<TProperty, TValue>(viewModel, new Lazy<string>(() => property.GetPropertyName()), propertyObservable, toProperty, fromProperty, getter, setter, equalityComparer, coercer);
        }

        public static TwoWayProperty<TProperty> Create<TViewModel, TProperty>(TViewModel viewModel, Expression<Func<TViewModel, TProperty>> property, IObservable<TProperty> propertyObservable, Func<TProperty> getter, Action<TProperty> setter, Func<TProperty, TProperty, bool>? equalityComparer = null, Func<TProperty, TProperty>? coercer = null)
            where TViewModel : ViewModelBase
        {
            // A null getter or setter is rejected here, although Write itself tolerates either.
            // Without a getter the written value is shown, and without a setter nothing is set.
            if (propertyObservable == null) { throw new ArgumentNullException(nameof(propertyObservable)); }
            if (getter == null) { throw new ArgumentNullException(nameof(getter)); }
            if (setter == null) { throw new ArgumentNullException(nameof(setter)); }

            return new TwoWayProperty<TProperty>(viewModel, new Lazy<string>(() => property.GetPropertyName()), propertyObservable, getter, setter, equalityComparer, coercer);
        }

        /// <summary>
        /// The write of both forms: the written value, converted with fromProperty and coerced, is
        /// handed to the setter unless it equals the value shown (setting is true meanwhile); then
        /// what the getter reads back, or the value itself, is displayed. Errors go to onError.
        /// </summary>
        internal static void Write<TProperty, TValue>(TProperty written, Func<TProperty> shown, Func<TProperty, TValue> fromProperty, Func<TValue> getValue, Action<TValue> setValue, Func<TValue, TValue, bool> equalityComparer, Func<TValue, TValue> coercer, Action<bool> setting, Action<TValue> display, Action<Exception> onError)
        {
            try
            {
                // Example with a coercer that clamps to 10: writing 15 while 10 is shown gives 10,
                // which equals the shown value, so the setter is skipped. Display still runs, so a
                // view showing 15 is notified and returns to 10.
                var value = fromProperty(written);
                value = coercer != null ? coercer(value) : value;
                // Compares against the value currently shown, converted back to the model type,
                // not against what the getter would return now.
                if (!equalityComparer(value, fromProperty(shown())))
                {
                    setting(true);
                    setValue?.Invoke(value);
                }

                // Runs even when the setter was skipped. If conversion, coercion or the setter
                // throws, nothing is displayed and the error goes to onError.
                display(getValue != null ? getValue() : value);
            }
            catch (Exception ex)
            {
                onError(ex);
            }
            finally
            {
                // Always clears the flag, so a throwing setter doesn't leave source updates
                // suppressed.
                setting(false);
            }
        }
    }
}
