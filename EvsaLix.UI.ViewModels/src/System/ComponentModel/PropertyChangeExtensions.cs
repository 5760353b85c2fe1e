/*
 * Turns PropertyChanged events for one named property into a Unit stream, taking either a name
 * string or an x => x.Property expression that is resolved to its name.
 */
using ReactiveUI;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Linq;

namespace System.ComponentModel
{
    public static class PropertyChangeExtensions
    {
        public static IObservable<Unit> ObservePropertyChange<TOwner, TProperty>(this TOwner notifyPropertyChanged, Expression<Func<TOwner, TProperty>> property) where TOwner : INotifyPropertyChanged
        {
            return notifyPropertyChanged.ObservePropertyChange(property.GetPropertyName());
        }

        public static IObservable<Unit> ObservePropertyChange(this INotifyPropertyChanged notifyPropertyChanged, string name)
        {

            // Each subscription attaches its own handler and detaches it on dispose. Names must
            // match exactly, so events with a null or empty name are dropped.
            var propertyObservable = Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                h => notifyPropertyChanged.PropertyChanged += h,
                h => notifyPropertyChanged.PropertyChanged -= h
            ).Where(args => args.EventArgs.PropertyName == name)
             .Select(_ => Unit.Default);

            return propertyObservable;
        }
    }
}
