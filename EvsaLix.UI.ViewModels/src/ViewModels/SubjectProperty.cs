using System;
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using EvsaLix.Extensions;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels
{
    /// <summary>
    /// Provides a view-model centric subject to expose and switch a property to the surrounding infrastructure.
    /// </summary>
    /// <typeparam name="TProperty">The type of the property.</typeparam>
    public class SubjectProperty<TProperty> : DisposableBase, INotifyPropertyChanged, ISubjectProperty<TProperty>
    {
        private readonly Func<TProperty, TProperty, bool> _equalityComparer;
        private readonly Subject<TProperty> _incomingValue;
        private readonly Lazy<ReactiveCommand<TProperty, Unit>> _lazySelectCommand;
        private readonly Lazy<string> _propertyName;
        private readonly Lazy<ISubject<Exception>> _thrownExceptions;

        private readonly ISubject<TProperty> _valueSubject;

        private readonly ViewModelBase _viewModel;
        private bool _settingValue;

        private TProperty _storedValue;

        /// <summary>
        /// Values of the subject become <see cref="Value"/>; a pushed value that differs from the
        /// last one of the subject is sent into the subject.
        /// </summary>
        internal SubjectProperty(ViewModelBase viewModel, Lazy<string> propertyName, ISubject<TProperty> valueSubject, Func<TProperty, TProperty, bool>? equalityComparer = null)
        {
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            _propertyName = propertyName ?? throw new ArgumentNullException(nameof(propertyName));
            _valueSubject = valueSubject ?? throw new ArgumentNullException(nameof(valueSubject));
            _equalityComparer = equalityComparer;

            _incomingValue = new Subject<TProperty>().DisposeWith(this);
            _thrownExceptions = new Lazy<ISubject<Exception>>(() => new ScheduledSubject<Exception>(CurrentThreadScheduler.Instance, RxApp.DefaultExceptionHandler));
            _lazySelectCommand = new Lazy<ReactiveCommand<TProperty, Unit>>(() => ReactiveCommand.Create<TProperty>(PushValue).DisposeWith(this));

            _valueSubject.Subscribe(v =>
            {
                _storedValue = v;
                UpdateValue(v);
            }).DisposeWith(this);

            _incomingValue.Where(v => !AreValuesEqual(v, _storedValue))
                          .Subscribe(UpdateStoredValue)
                          .DisposeWith(this);
        }

        /// <summary>
        /// Gets the command to notify of a value changed.
        /// </summary>
        public ReactiveCommand<TProperty, Unit> SelectValueCommand => _lazySelectCommand.Value;

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        public TProperty Value { get; private set; }

        ICommand ISubjectProperty<TProperty>.SelectValueCommand => SelectValueCommand;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets an observable for any errors which occur during execution of the operation observable.
        /// </summary>
        public IObservable<Exception> Errored => _thrownExceptions.Value;

        /// <summary>
        /// Sends a value into the subject for consumption.
        /// </summary>
        /// <param name="value">The value.</param>
        public void PushValue(TProperty value) => _incomingValue.OnNext(value);

        private bool AreValuesEqual(TProperty a, TProperty b) => _equalityComparer?.Invoke(a, b) ?? Equals(a, b);

        private void UpdateStoredValue(TProperty v)
        {
            try
            {
                // The flag marks changes that come from this push, so handlers further on can tell
                // them apart from outside updates.
                _settingValue = true;
                _valueSubject.OnNext(v);
            }
            catch (Exception ex)
            {
                // An exception from a subscriber goes to Errored instead of the caller, and the
                // flag is still reset.
                _thrownExceptions.Value.OnNext(ex);
            }
            finally
            {
                _settingValue = false;
            }
        }

        private void UpdateValue(TProperty value)
        {
            // Value is set before either notification, so handlers read the new value.
            Value = value;

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));

            // Raised both on this object and on the owning view model, so bindings to either path
            // update.
            _viewModel.NotifyOfPropertyChange(_propertyName.Value);
        }
    }
}
