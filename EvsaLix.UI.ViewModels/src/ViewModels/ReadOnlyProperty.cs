using System;
using System.Linq.Expressions;
using EvsaLix.Extensions;

namespace EvsaLix.UI.ViewModels
{
    /// <summary>
    /// Provides a mechanism to expose a read-only property to user interface supervision.
    /// </summary>
    /// <typeparam name="TProperty">The type of the property.</typeparam>
    public class ReadOnlyProperty<TProperty> : DisposableBase
    {
        private readonly Lazy<string> _propertyName;
        private readonly ViewModelBase _viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadOnlyProperty{TProperty}"/> class.
        /// </summary>
        internal ReadOnlyProperty(ViewModelBase viewModel, Lazy<string> propertyName, IObservable<TProperty> valueObservable)
        {
            // Both are checked here, but valueObservable is not, so a null stream fails on
            // Subscribe.
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            _propertyName = propertyName ?? throw new ArgumentNullException(nameof(propertyName));

            // If the stream emits at once while subscribing, Value is set before the constructor
            // returns.
            valueObservable.Subscribe(UpdateValue)
                           .DisposeWith(this);
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        public TProperty Value { get; private set; }

        /// <summary>
        /// Every value raises a notification, even one equal to the last, since nothing compares
        /// them.
        /// </summary>
        private void UpdateValue(TProperty value)
        {
            Value = value;

            // The name is read lazily, only when the first change is raised.
            _viewModel.NotifyOfPropertyChange(_propertyName.Value);
        }
    }

    /// <summary>
    /// Provides extension methods to the <see cref="ReadOnlyProperty{TProperty}"/> type.
    /// </summary>
    public static class ReadOnlyProperty
    {
        /// <summary>
        /// Creates a new <see cref="ReadOnlyProperty{TProperty}"/> on the specified <paramref name="viewModel"/> for the specified <paramref name="propertyName"/>.
        /// </summary>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="viewModel">The view model on which the property change notifications should occur.</param>
        /// <param name="propertyName">The name of the property exposed.</param>
        /// <param name="valueObservable">The stream of values.</param>
        /// <returns>The new instance of the <see cref="ReadOnlyProperty{TProperty}"/>.</returns>
        public static ReadOnlyProperty<TProperty> Create<TProperty>(ViewModelBase viewModel, string propertyName, IObservable<TProperty> valueObservable)
        {
            // The name is wrapped as already known; the Lazy only fits the shared constructor.
            return new ReadOnlyProperty<TProperty>(viewModel, new Lazy<string>(() => propertyName), valueObservable);
        }

        /// <summary>
        /// Creates a new <see cref="ReadOnlyProperty{TProperty}"/> on the specified <paramref name="viewModel"/>
        /// for the property the expression names; the name is read when the first change is raised.
        /// </summary>
        public static ReadOnlyProperty<TProperty> Create<TViewModel, TProperty>(TViewModel viewModel, Expression<Func<TViewModel, TProperty>> property, IObservable<TProperty> valueObservable)
            where TViewModel : ViewModelBase
        {
            return new ReadOnlyProperty<TProperty>(viewModel, new Lazy<string>(() => property.GetPropertyName()), valueObservable);
        }
    }
}
