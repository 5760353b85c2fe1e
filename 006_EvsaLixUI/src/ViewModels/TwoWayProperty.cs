using EvsaLix.Extensions;
using ReactiveUI;
using System;
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;

namespace EvsaLix.UI.ViewModels
{
    /// <summary>
    /// Value is not stored by its setter: writes go to _incomingValue, and the getter returns
    /// _valueToDisplay.
    /// </summary>
    public class TwoWayProperty<TValue> : DisposableBase, INotifyPropertyChanged
    {
        private readonly Subject<TValue> _incomingValue;
        private readonly Lazy<ISubject<Exception>> _thrownExceptions;
        private bool _settingValue;
        private TValue _valueToDisplay;

        public IObservable<Exception> Errored => _thrownExceptions.Value;

        public TValue Value
        {
            get => _valueToDisplay;
            set
            {
                // Writes after disposal are dropped so the subject is not used once disposed.
                if (IsDisposed)
                    return;

                _incomingValue.OnNext(value);
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;
    }

    /// <summary>
    /// Same as the one-type form, where the bound value has type TProperty.
    /// </summary>
    public class TwoWayProperty<TProperty, TValue> : DisposableBase, INotifyPropertyChanged
    {
        private readonly Subject<TProperty> _incomingValue;
        private readonly Lazy<ISubject<Exception>> _thrownExceptions;
        private bool _settingValue;
        private TProperty _valueToDisplay;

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
}
