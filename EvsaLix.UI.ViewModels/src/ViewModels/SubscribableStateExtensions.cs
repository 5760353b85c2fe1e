using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using EvsaLix.UI.Configuration;

namespace EvsaLix.UI.ViewModels
{
    /// <summary>
    /// Provides extension methods to consume a <see cref="ISubscribableState"/> within a <see cref="ViewModelBase"/>.
    /// </summary>
    public static class SubscribableStateExtensions
    {
        /// <summary>
        /// Gets an <see cref="OptionListTwoWayProperty{TProperty}"/> to manage the state of the <paramref name="viewModel"/>.
        /// </summary>
        /// <typeparam name="TViewModel">The type of the view model expressing the property.</typeparam>
        /// <typeparam name="TSetting">The type of the setting.</typeparam>
        /// <param name="viewModel">The view model.</param>
        /// <param name="property">The property as expressed through the view model.</param>
        /// <param name="options">The options of values expected from the presentation UI.</param>
        /// <param name="settingKey">The key to express the value in storage.</param>
        /// <param name="state">The <see cref="ISubscribableState"/> to track value.</param>
        /// <param name="defaultValue">The optional default value.</param>
        /// <param name="equalityComparer">A comparer for custom equality of values.</param>
        /// <returns>The <see cref="OptionListTwoWayProperty{TProperty}"/>.</returns>
        public static OptionListTwoWayProperty<TSetting> GetPropertyForOptionListState<TViewModel, TSetting>(this TViewModel viewModel, System.Linq.Expressions.Expression<Func<TViewModel, OptionDescriptor<TSetting>>> property, IList<OptionDescriptor<TSetting>> options, string settingKey, ISubscribableState state, TSetting defaultValue = default(TSetting), Func<TSetting, TSetting, bool> equalityComparer = null)
            where TViewModel : ViewModelBase
        {
            if (options == null) { throw new ArgumentNullException(nameof(options)); }
            if (state == null) { throw new ArgumentNullException(nameof(state)); }
            if (property == null) { throw new ArgumentNullException(nameof(property)); }
            // The key names the stored setting, so it must hold text.
            if (string.IsNullOrWhiteSpace(settingKey)) { throw new ArgumentException("Value cannot be null or whitespace.", nameof(settingKey)); }

            var disposables = new CompositeDisposable();

            var propertyValue = new Subject<TSetting>().DisposeWith(disposables);
            // BehaviorSubject keeps the latest value so the getter can read it at any time; it
            // starts at defaultValue.
            var stateValue = new BehaviorSubject<TSetting>(defaultValue).DisposeWith(disposables);

            // Stored values are checked against the options, so an unknown stored setting becomes
            // defaultValue.
            state.Subscribe(settingKey, propertyValue, setting => stateValue.OnNext(GetValidatedOptionState(setting)), defaultValue);

            // Values set from the UI are fed back into stateValue, so the getter agrees with them
            // without waiting for storage.
            propertyValue.Subscribe(v => stateValue.OnNext(v)).DisposeWith(disposables);

            var result = OptionListTwoWayProperty.Create(viewModel,
                                                         property,
                                                         options,
                                                         stateValue,
                                                         () => stateValue.Value,
                                                         value => propertyValue.OnNext(value),
                                                         (a, b) => equalityComparer?.Invoke(a, b) ?? Equals(a, b),
                                                         GetValidatedOptionState);

            // The subjects live as long as the property and are disposed with it.
            result.AddDisposable(disposables);

            return result;

            // defaultValue is returned even when it is itself not among the options.
            TSetting GetValidatedOptionState(TSetting value)
            {
                // Uses the same comparer as the property, falling back to Equals.
                if (!options.Any(s => equalityComparer?.Invoke(s.Option, value) ?? Equals(s.Option, value)))
                {
                    return defaultValue;
                }

                return value;
            }
        }
    }
}
