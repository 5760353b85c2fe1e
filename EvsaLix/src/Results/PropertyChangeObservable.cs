using System.Reactive.Linq;

namespace EvsaLix
{
    /// <summary>
    /// Turns a property and its <see cref="PropertyChangeEventArgs{T}"/> change event into an observable.
    /// </summary>
    public static class PropertyChangeObservable
    {
        /// <summary>
        /// Each subscriber first gets the property's value at subscription, then the value read
        /// through the getter on every raised change.
        /// </summary>
        public static IObservable<T> CreateObservable<T>(Action<EventHandler<PropertyChangeEventArgs<T>>> addHandler,
            Action<EventHandler<PropertyChangeEventArgs<T>>> removeHandler, Func<T> getter)
        {
            return Observable.Defer(() =>
                Observable.FromEventPattern<EventHandler<PropertyChangeEventArgs<T>>, PropertyChangeEventArgs<T>>(addHandler, removeHandler)
                    .Select(_ => getter())
                    .StartWith(getter()));
        }
    }
}
