/*
 * Exposes a fixed list of option descriptors as an async two-way property. An inner
 * AsyncTwoWayProperty maps between the underlying value and its matching descriptor, and coerces
 * any value missing from the list to the first option. Each descriptor gets this object as its
 * group, so descriptors can call Select and Deselect back into it. Every descriptor's selection
 * state is kept in step with the selected value. Disposal tears down the inner property and the
 * subscription, then clears each descriptor's group link.
 */
namespace EvsaLix.UI.ViewModels;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using EvsaLix.Extensions;
using DynamicData.Binding;

public class AsyncOptionListTwoWayProperty<TProperty> : DisposableBase, IOptionDescriptorGroup
{
    private readonly Func<TProperty, TProperty> _coercer;
    private readonly Func<TProperty, TProperty, bool> _equalityComparer;
    private readonly ObservableCollectionExtended<OptionDescriptor<TProperty>> _options;

    internal AsyncOptionListTwoWayProperty(ViewModelBase viewModel, Lazy<string> propertyName, IEnumerable<OptionDescriptor<TProperty>> options, IObservable<TProperty> valueObservable, Func<Task<TProperty>>? getValue = null, Func<TProperty, Task>? setValue = null, Func<TProperty, TProperty, bool>? equalityComparer = null, Func<TProperty, TProperty>? coercer = null)
    {
        if (options == null)
        {
            throw new ArgumentNullException(nameof(options));
        }

        // Both delegates may be null; AreValuesEqual then falls back to Equals, and CoerceValue
        // then skips custom coercion.
        _equalityComparer = equalityComparer;
        _coercer = coercer;
        // The options are copied into this object's own collection, so later changes to the
        // caller's sequence are not seen.
        _options = new ObservableCollectionExtended<OptionDescriptor<TProperty>>(options);
        _options.ForEach(o =>
        {
            o.Group = this;
        });

        SelectedOption = new AsyncTwoWayProperty<OptionDescriptor<TProperty>, TProperty>(viewModel, propertyName, valueObservable, ToProperty, FromProperty, getValue, setValue, AreValuesEqual, CoerceValue)
            .DisposeWith(this);

        // StartWith syncs the selection states once with the initial value, not only on later
        // changes.
        SelectedOption.ObservePropertyChange(nameof(AsyncTwoWayProperty<OptionDescriptor<TProperty>, TProperty>.Value))
            .StartWith(Unit.Default)
            .Subscribe(_ =>
            {
                var selectedDescriptor = SelectedOption.Value;
                // The selected descriptor may be null or missing from the list; in that case
                // listDescriptor is null and every option is marked unselected.
                var listDescriptor = Options.FirstOrDefault(o => Equals(o, selectedDescriptor));

                Options.Where(o => !Equals(o, listDescriptor))
                    .ForEach(o =>
                    {
                        o.SetSelectionState(false);
                    });

                listDescriptor?.SetSelectionState(true);
            })
            .DisposeWith(this);

        // Undoes the group links set above when this object is disposed.
        Disposable.Create(() =>
                {
                    _options.ForEach(o =>
                    {
                        o.Group = null;
                    });
                })
                .DisposeWith(this);
    }

    public IObservable<Exception> Errored => SelectedOption.Errored;

    public IReadOnlyList<OptionDescriptor<TProperty>> Options => _options;

    public AsyncTwoWayProperty<OptionDescriptor<TProperty>, TProperty> SelectedOption { get; }

    void IOptionDescriptorGroup.Deselect(IGroupedOptionDescriptor descriptor)
    {
        Deselect(descriptor);
    }

    void IOptionDescriptorGroup.Select(IGroupedOptionDescriptor descriptor)
    {
        Select(descriptor);
    }

    private void Deselect(IGroupedOptionDescriptor descriptor)
    {
        if (!Options.Contains(descriptor))
        {
            return;
        }

        // Only the currently selected descriptor can be deselected; a call for any other
        // descriptor is ignored.
        if (!Equals(SelectedOption.Value, descriptor))
        {
            return;
        }

        // The null write goes through the inner property's write path. FromProperty turns it into
        // default, then CoerceValue maps a null or unlisted value to Options[0]. So deselecting
        // ends on the first option unless default is itself one of the options.
        SelectedOption.Value = null!;
    }

    private void Select(IGroupedOptionDescriptor descriptor)
    {
        // Descriptors that are not in this list are ignored.
        var optionToSelect = Options.FirstOrDefault(o => Equals(o, descriptor));

        if (optionToSelect == null)
        {
            return;
        }

        SelectedOption.Value = optionToSelect;
    }

    private bool AreValuesEqual(TProperty a, TProperty b)
    {
        return _equalityComparer?.Invoke(a, b) ?? Equals(a, b);
    }

    private TProperty CoerceValue(TProperty value)
    {
        // Example: options 1, 2 and 3 with no coercer. Writing 5 finds no match and yields 1, the
        // first option's value. Options must not be empty here, or indexing [0] throws.
        var coercedValue = _coercer != null ? _coercer(value) : value;

        // ReSharper disable once CompareNonConstrainedGenericWithNull
        if ((coercedValue == null) || !Options.Any(o => AreValuesEqual(o.Option, coercedValue)))
        {
            return Options[0].Option;
        }

        return coercedValue;
    }

    private TProperty FromProperty(OptionDescriptor<TProperty> value)
    {
        // A null descriptor, as written by Deselect, maps to default(TProperty).
        if (value == null)
        {
            return default!;
        }
        
        return value.Option;
    }

    private OptionDescriptor<TProperty> ToProperty(TProperty value)
    {
        // Returns null when no option matches, so Value can become a null descriptor.
        return Options.FirstOrDefault(o => AreValuesEqual(o.Option, value));
    }
}

/// <summary>
/// Creates <see cref="AsyncOptionListTwoWayProperty{TProperty}"/> instances named after a view
/// model property; the getter and setter may be null.
/// </summary>
public static class AsyncOptionListTwoWayProperty
{
    public static AsyncOptionListTwoWayProperty<TValue> Create<TViewModel, TValue>(TViewModel viewModel, Expression<Func<TViewModel, OptionDescriptor<TValue>>> property, IEnumerable<OptionDescriptor<TValue>> options, IObservable<TValue> propertyObservable, Func<Task<TValue>>? getter = null, Func<TValue, Task>? setter = null, Func<TValue, TValue, bool>? equalityComparer = null, Func<TValue, TValue>? coercer = null)
        where TViewModel : ViewModelBase
    {
        return new AsyncOptionListTwoWayProperty<TValue>(viewModel, new Lazy<string>(() => property.GetPropertyName()), options, propertyObservable, getter, setter, equalityComparer, coercer);
    }
}
