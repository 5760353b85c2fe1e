using System;
using System.Reactive.Linq;

namespace EvsaLix.UI.ViewModels
{
    public static class ObservablePropertyExtensions
    {
        /// <summary>
        /// The property holds initialValue until the stream emits its first value.
        /// </summary>
        public static ReadOnlyProperty<T> AsReadOnlyProperty<T>(this IObservable<T> observable, ViewModelBase viewModel, string propertyName, T initialValue)
        {
            return ReadOnlyProperty.Create(viewModel, propertyName, observable.StartWith(initialValue));
        }

        /// <summary>
        /// The property holds the default value until the stream emits its first value.
        /// </summary>
        public static ReadOnlyProperty<T> AsReadOnlyProperty<T>(this IObservable<T> observable, ViewModelBase viewModel, string propertyName)
        {
            return ReadOnlyProperty.Create(viewModel, propertyName, observable);
        }
    }
}
