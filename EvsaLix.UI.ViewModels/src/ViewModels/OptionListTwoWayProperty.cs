/*
 * Keeps a fixed list of option descriptors in step with a two-way bound value of type TProperty,
 * so that at most one descriptor is flagged as selected. The constructor gives each descriptor a
 * back-reference to this group and wraps the value source in a TwoWayProperty over descriptors.
 * ToProperty and FromProperty convert between values and descriptors, and AreValuesEqual and
 * CoerceValue decide matches. Each change of the selected descriptor, and once at start, clears
 * every other descriptor's flag and sets the matching one. Descriptors change the selection by
 * calling Select or Deselect through the group interface, and disposal removes their
 * back-references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using EvsaLix.Extensions;
using DynamicData.Binding;

namespace EvsaLix.UI.ViewModels
{
    /// <summary>
    /// Provides a list of mutually-exclusive options that can be selected from.
    /// </summary>
    /// <typeparam name="TProperty">The type of the backing property.</typeparam>
    public class OptionListTwoWayProperty<TProperty> : DisposableBase, IOptionDescriptorGroup
    {
        private readonly Func<TProperty, TProperty> _coercer;
        private readonly Func<TProperty, TProperty, bool> _equalityComparer;
        private readonly ObservableCollectionExtended<OptionDescriptor<TProperty>> _options;

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionListTwoWayProperty{TProperty}"/> class.
        /// </summary>
        public OptionListTwoWayProperty(ViewModelBase viewModel,
                                        Lazy<string> propertyName,
                                        IEnumerable<OptionDescriptor<TProperty>> options,
                                        IObservable<TProperty> valueObservable,
                                        Func<TProperty> getValue = null,
                                        Action<TProperty> setValue = null,
                                        Func<TProperty, TProperty, bool> equalityComparer = null,
                                        Func<TProperty, TProperty> coercer = null)
        {
            if (options == null) { throw new ArgumentNullException(nameof(options)); }

            _equalityComparer = equalityComparer;
            _coercer = coercer;
            _options = new ObservableCollectionExtended<OptionDescriptor<TProperty>>(options);

            _options.ForEach(o => o.Group = this);

            SelectedOption = new TwoWayProperty<OptionDescriptor<TProperty>, TProperty>(viewModel,
                                                                                        propertyName,
                                                                                        valueObservable,
                                                                                        ToProperty,
                                                                                        FromProperty,
                                                                                        getValue,
                                                                                        setValue,
                                                                                        AreValuesEqual,
                                                                                        CoerceValue)
                          .DisposeWith(this);

            // StartWith runs the flag update once immediately, so flags match the initial value
            // before any change is raised.
            SelectedOption.ObservePropertyChange(nameof(SelectedOption.Value))
                          .StartWith(Unit.Default)
                          .Subscribe(_ => {
                              var selectedDescriptor = SelectedOption.Value;

                              // Matching uses Equals, so a selected descriptor that is not in the
                              // list yields null and every listed descriptor ends up deselected.
                              var listDescriptor = Options.FirstOrDefault(o => Equals(o, selectedDescriptor));

                              Options.Where(o => !Equals(o, listDescriptor))
                                     .ForEach(o => o.SetSelectionState(false));

                              listDescriptor?.SetSelectionState(true);
                          })
                          .DisposeWith(this);

            Disposable.Create(() => _options.ForEach(o => o.Group = null)).DisposeWith(this);
        }

        /// <summary>
        /// Gets an observable that notifies of errors during the transformation of the value property.
        /// </summary>
        public IObservable<Exception> Errored => SelectedOption.Errored;

        /// <summary>
        /// Gets the list of available options from which to select.
        /// </summary>
        public IReadOnlyList<OptionDescriptor<TProperty>> Options => _options;

        /// <summary>
        /// Gets the <see cref="OptionDescriptor{TProperty}"/> which has been currently selected.
        /// </summary>
        public TwoWayProperty<OptionDescriptor<TProperty>, TProperty> SelectedOption { get; }

        /// <summary>
        /// Explicit implementations keep Select and Deselect off the public surface; only holders
        /// of the group interface can call them.
        /// </summary>
        void IOptionDescriptorGroup.Deselect(IGroupedOptionDescriptor descriptor) => Deselect(descriptor);

        void IOptionDescriptorGroup.Select(IGroupedOptionDescriptor descriptor) => Select(descriptor);

        private void Deselect(IGroupedOptionDescriptor descriptor)
        {
            // Descriptors from another group are ignored.
            if (!Options.Contains(descriptor))
            {
                return;
            }

            // Clears only when the descriptor is the current selection; deselecting a descriptor
            // that is not selected does nothing.
            if (!Equals(SelectedOption?.Value, descriptor))
            {
                return;
            }

            if (SelectedOption != null)
            {
                // A null descriptor flows back through FromProperty as default(TProperty).
                SelectedOption.Value = null;
            }
        }

        private void Select(IGroupedOptionDescriptor descriptor)
        {
            // Resolves to the listed instance, so a descriptor that is not in the list leaves the
            // selection unchanged.
            var option = Options.FirstOrDefault(o => Equals(o, descriptor));

            if (option == null)
            {
                return;
            }

            SelectedOption.Value = option;
        }

        /// <summary>
        /// Uses the supplied comparer when one was given; otherwise it falls back to object.Equals.
        /// </summary>
        private bool AreValuesEqual(TProperty a, TProperty b) => _equalityComparer?.Invoke(a, b) ?? Equals(a, b);

        /// <summary>
        /// Applies the optional coercer, then keeps the result only if it is non-null and matches
        /// some option. For example, with options 1, 2 and 3, an input of 7 returns 1. Returning
        /// the first option needs at least one option in the list.
        /// </summary>
        private TProperty CoerceValue(TProperty value)
        {
            var coercedValue = _coercer != null ? _coercer(value) : value;

            if (coercedValue != null && Options.Any(o => AreValuesEqual(o.Option, coercedValue)))
            {
                return coercedValue;
            }

            // nothing matches - select the first item.
            return Options[0].Option;
        }

        /// <summary>
        /// A null descriptor maps to default(TProperty), for example null for reference types or 0
        /// for int.
        /// </summary>
        private static TProperty FromProperty(OptionDescriptor<TProperty> value)
        {
            if (value == null)
            {
                return default;
            }

            return value.Option;
        }

        /// <summary>
        /// Returns null when no option's value matches, which leaves nothing selected.
        /// </summary>
        private OptionDescriptor<TProperty> ToProperty(TProperty value) => Options.FirstOrDefault(o => AreValuesEqual(o.Option, value));
    }

    /// <summary>
    /// Creates <see cref="OptionListTwoWayProperty{TProperty}"/> instances named after a view model
    /// property; the getter and setter may be null.
    /// </summary>
    public static class OptionListTwoWayProperty
    {
        public static OptionListTwoWayProperty<TValue> Create<TViewModel, TValue>(TViewModel viewModel, Expression<Func<TViewModel, OptionDescriptor<TValue>>> property, IEnumerable<OptionDescriptor<TValue>> options, IObservable<TValue> propertyObservable, Func<TValue>? getter = null, Action<TValue>? setter = null, Func<TValue, TValue, bool>? equalityComparer = null, Func<TValue, TValue>? coercer = null)
            where TViewModel : ViewModelBase
        {
            // The property name is read from the expression only when the Lazy is first evaluated,
            // not at construction.
            return new OptionListTwoWayProperty<TValue>(viewModel, new Lazy<string>(() => property.GetPropertyName()), options, propertyObservable, getter, setter, equalityComparer, coercer);
        }
    }
}
