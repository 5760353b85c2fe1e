namespace EvsaLix.UI.ViewModels;

using System.Linq.Expressions;

using EvsaLix.Extensions;
using FluentValidation;

/// <summary>
/// Expression-based helpers that turn property lambdas into names for ViewModelBase's string-keyed
/// registrations, so renames stay checked by the compiler.
/// </summary>
public static class ViewModelExtensions
{
    /// <summary>
    /// Provides a linkage between a source property and
    /// a target property, such that when the <paramref name="sourceExpression"/>
    /// is modified via <see cref="ViewModelBase.UpdateProperty{T}(ref T, T, string)"/>, then the
    /// <paramref name="targetExpression"/> will also be triggered.  This
    /// can be useful, for example, specifying that the updating of
    /// values affecting validity should also trigger an update for
    /// HasErrors.
    /// </summary>
    /// <param name="sourceExpression"></param>
    /// <param name="targetExpression"></param>
    public static void AddPropertyUpdateNotificationPair<TSender, TRet1, TRet2>(
        this TSender vm,
        Expression<Func<TSender, TRet1>> sourceExpression,
        Expression<Func<TSender, TRet2>> targetExpression)
        where TSender: ViewModelBase
    {
        if (vm == null) { throw new ArgumentNullException(nameof(vm)); }
        if (sourceExpression == null) { throw new ArgumentNullException(nameof(sourceExpression)); }
        if (targetExpression == null) { throw new ArgumentNullException(nameof(targetExpression)); }
        // GetPropertyName pulls the member name out of each lambda. The expressions are never run
        // against the instance.
        vm.AddPropertyUpdateNotificationPair(
            sourceExpression.GetPropertyName(),
            targetExpression.GetPropertyName());
    }
        
    /// <summary>
    /// Used to keep property values within an acceptable
    /// range.  For example, sometimes users enter invalid
    /// data that can be corrected after the property
    /// setter is invoked, like trimming leading and trailing
    /// whitespace or lower-casing.
    /// </summary>
    /// <param name="property">
    /// Expression indicating the property to have a coercer
    /// associated with.
    /// </param>
    /// <param name="coercer">
    /// The expression used to transform the property value
    /// when it is set.
    /// </param>
    /// <remarks>
    /// Care must be taken to ensure that the coercer
    /// doesn't cause loops to happen where "A coerces B,
    /// B coerces A".
    /// </remarks>
    public static void CoerceProperty<TSender, TProperty>(
        this TSender coercable,
        Expression<Func<TSender, TProperty>> property,
        Func<TProperty, TProperty> coercer)
        where TSender: ViewModelBase
    {
        if (coercable == null) { throw new ArgumentNullException(nameof(coercable)); }
        if (property == null) { throw new ArgumentNullException(nameof(property)); }
        if (coercer == null) { throw new ArgumentNullException(nameof(coercer)); }
        
        // Registration also pushes the current value through the coercer right away, so the
        // property's setter runs during this call.
        coercable.AddCoercer(property.GetPropertyName(), coercer);
    }
    
    public static T DisposeWith<T>(
        this T disposable,
        ViewModelBase viewModel)
        where T: IDisposable
    {
        if (disposable == null) { throw new ArgumentNullException(nameof(disposable)); }
        if (viewModel == null) { throw new ArgumentNullException(nameof(viewModel)); }
        viewModel.AddDisposable(disposable);
        return disposable;
    }

    /// <summary>
    /// Non-ViewModelBase hosts are silently skipped, so the caller still owns the disposable and
    /// must dispose it.
    /// </summary>
    public static T TryDisposeWith<T>(
        this T disposable,
        IViewModel viewModel)
        where T: IDisposable
    {
        if (disposable == null) { throw new ArgumentNullException(nameof(disposable)); }
        if(viewModel is ViewModelBase vm)
        {
            vm.AddDisposable(disposable);
        }
        
        return disposable;
    }

    /// <summary>
    /// Creates a <see cref="TwoWayProperty{TProperty, TValue}"/>, a light-weight bootstrapping structure
    /// for rapidly creating two-way bindable strongly-typed interactions with a
    /// fluent-style syntax.
    /// </summary>
    /// <param name="viewModel">
    /// An instance of the viewmodel being associated with the interaction.
    /// This allows for a fluent-style of invoking the API.
    /// </param>
    /// <param name="property">
    /// An expression to the property being exposed on the viewmodel.
    /// </param>
    /// <param name="propertyObservable">
    /// The backing <see cref="IObservable{T}"/> that will be monitored
    /// to propagate the property updates to the viewmodel property.
    /// </param>
    /// <param name="getter">
    /// The read-accessor for the value.
    /// </param>
    /// <param name="setter">
    /// The write-accessor for the value.
    /// </param>
    /// <param name="fromProperty">
    /// The Value Converter, which converts from the value in <paramref name="propertyObservable"/>
    /// to type expected by the viewmodel property.
    /// </param>
    /// <param name="toProperty">
    /// A Value Converter, which converts from the value in the viewmodel property
    /// to the property type exposed by the <paramref name="getter"/>/<paramref name="setter"/>
    /// properties.
    /// </param>
    /// <param name="equalityComparer">
    /// An optional equality comparer.  By default, the .NET equality is used to compare
    /// the to-be-setted value with the to-be-getted value.  For example, if a setter is
    /// requested to store the value "A", but a different getter is requested, the .NET
    /// equality will compare "A" with "B" to determine if the property updates need
    /// to be processed.  If a custom comparer is specified which ignores case, for
    /// example, then "A" and "a" would be treated as equals, which would result in
    /// the setter not storing the value since there is effectively no change between
    /// the old value and the new value.
    /// </param>
    /// <param name="coercer">
    /// Value coercion, useful to apply to-be-setted values between the viewmodel value
    /// and the underlying setter delegate to test and transform values, such as trimming
    /// leading and trailing whitespace, transforming negative values to positive, and
    /// so forth.  It is also possible to have a cascading sequence of value coercers through
    /// multiple calls to <see cref="ViewModelExtensions.CoerceProperty"/>.
    /// </param>
    /// <returns>
    ///     A <see cref="TwoWayProperty{TProperty, TValue}"/> structure with the associated
    ///     viewmodel, binding cache, descriptor, and getter/setter delegates, useful to
    ///     be treated as a descriptor for the data source.
    /// </returns>
    /// <remarks>
    ///     One useful pattern for this is to have the value conversion delegates specified
    ///     with static extension methods, providing roundtrip-tested logic for value
    ///     conversion when a given <paramref name="propertyObservable"/> can be known
    ///     to convert to a particular viewmodel type.
    /// </remarks>
    public static TwoWayProperty<TProperty, TValue>
        GetProperty<TViewModel, TProperty, TValue>(
            this TViewModel viewModel,
            Expression<Func<TViewModel, TProperty>> property,
            IObservable<TValue> propertyObservable,
            Func<TValue> getter,
            Action<TValue> setter,
            Func<TProperty, TValue> fromProperty,
            Func<TValue, TProperty> toProperty,
            Func<TValue, TValue, bool>? equalityComparer = null,
            Func<TValue, TValue>? coercer = null)
        where TViewModel : ViewModelBase
    {
        if (fromProperty == null) { throw new ArgumentNullException(nameof(fromProperty)); }
        if (toProperty == null) { throw new ArgumentNullException(nameof(toProperty)); }
        if (property == null) { throw new ArgumentNullException(nameof(property)); }
        if (propertyObservable == null) { throw new ArgumentNullException(nameof(propertyObservable)); }
        if (getter == null) { throw new ArgumentNullException(nameof(getter)); }
        if (setter == null) { throw new ArgumentNullException(nameof(setter)); }
        
        // The argument order differs from this method's signature: toProperty comes before
        // fromProperty. Keep that order if either side changes.
        return TwoWayProperty.Create<TViewModel, TProperty, TValue>(
            viewModel,
            property,
            propertyObservable,
            toProperty,
            fromProperty,
            getter,
            setter,
            equalityComparer,
            coercer);
    }

    /// <inheritdoc cref="GetProperty{TViewModel,TProperty,TValue}"/>
    public static TwoWayProperty<TProperty>
        GetProperty<TViewModel, TProperty>(
            this TViewModel viewModel,
            Expression<Func<TViewModel, TProperty>> property,
            IObservable<TProperty> propertyObservable,
            Func<TProperty> getter,
            Action<TProperty> setter,
            Func<TProperty, TProperty, bool>? equalityComparer = null,
            Func<TProperty, TProperty>? coercer = null)
        where TViewModel : ViewModelBase
    {
        if (property == null) { throw new ArgumentNullException(nameof(property)); }
        
        // Only the property is checked here. Null checks for the other arguments are left to
        // TwoWayProperty.Create.
        return TwoWayProperty.Create<TViewModel, TProperty>(
            viewModel,
            property,
            propertyObservable,
            getter,
            setter,
            equalityComparer,
            coercer);
    }
    
    /// <summary>
    /// Creates a <see cref="AsyncTwoWayProperty{TProperty, TValue}"/>, a light-
    /// weight bootstrapping structure for rapidly creating two-way bindable
    /// strongly-typed interactions with a fluent-style syntax.
    /// <seealso cref="GetProperty{TViewModel,TProperty,TValue}"/> for a
    /// synchronous version of this method.
    /// </summary>
    /// <inheritdoc cref="GetProperty{TViewModel,TProperty,TValue}"/>
    /// <param name="getter">
    /// The read-accessor for the value.
    /// </param>
    /// <param name="setter">
    /// The write-accessor for the value.
    /// </param>
    public static AsyncTwoWayProperty<TProperty, TValue>
        GetProperty<TViewModel, TProperty, TValue>(
            this TViewModel viewModel,
            Expression<Func<TViewModel, TProperty>> property,
            IObservable<TValue> propertyObservable,
            Func<System.Threading.Tasks.Task<TValue>> getter,
            Func<TValue, System.Threading.Tasks.Task> setter,
            Func<TProperty, TValue> fromProperty,
            Func<TValue, TProperty> toProperty,
            Func<TValue, TValue, bool>? equalityComparer = null,
            Func<TValue, TValue>? coercer = null)
        where TViewModel : ViewModelBase
    {
        if (fromProperty == null) { throw new ArgumentNullException(nameof(fromProperty)); }
        if (toProperty == null) { throw new ArgumentNullException(nameof(toProperty)); }
        if (property == null) { throw new ArgumentNullException(nameof(property)); }
        if (propertyObservable == null) { throw new ArgumentNullException(nameof(propertyObservable)); }
        if (getter == null) { throw new ArgumentNullException(nameof(getter)); }
        if (setter == null) { throw new ArgumentNullException(nameof(setter)); }
        
        // Same argument reordering as the synchronous overload: toProperty comes before
        // fromProperty.
        return AsyncTwoWayProperty.Create<TViewModel, TProperty, TValue>(
            viewModel,
            property,
            propertyObservable,
            toProperty,
            fromProperty,
            getter,
            setter,
            equalityComparer,
            coercer);
    }

    /// <inheritdoc cref="GetProperty{TViewModel,TProperty,TValue}"/>
    /// <inheritdoc cref="GetProperty{TViewModel,TProperty,TValue}(this TViewModel,System.Linq.Expressions.Expression{System.Func{TViewModel,TProperty}},System.IObservable{TValue},System.Threading.Tasks.Task{TValue},System.Threading.Tasks.Task,System.Func{TProperty,TValue},System.Func{TValue,TProperty},System.Func{TValue,TValue,bool}?,System.Func{TValue,TValue}?)"/>
    public static AsyncTwoWayProperty<TProperty>
        GetProperty<TViewModel, TProperty>(
            this TViewModel viewModel,
            Expression<Func<TViewModel, TProperty>> property,
            IObservable<TProperty> propertyObservable,
            Func<System.Threading.Tasks.Task<TProperty>> getter,
            Func<TProperty, System.Threading.Tasks.Task> setter,
            Func<TProperty, TProperty, bool>? equalityComparer = null,
            Func<TProperty, TProperty>? coercer = null)
        where TViewModel : ViewModelBase
    {
        if (property == null) { throw new ArgumentNullException(nameof(property)); }
        
        return AsyncTwoWayProperty.Create<TViewModel, TProperty>(
            viewModel,
            property,
            propertyObservable,
            getter,
            setter,
            equalityComparer,
            coercer);
    }

    /// <summary>
    ///     Creates and synchronizes a <see cref="OptionListTwoWayProperty{TValue}"/>
    ///     to provide two-way UI access to combo box behaviors.
    /// </summary>
    /// <inheritdoc cref="GetProperty{TViewModel,TProperty,TValue}(this TViewModel,System.Linq.Expressions.Expression{System.Func{TViewModel,TProperty}},System.IObservable{TValue},System.Threading.Tasks.Task{TValue},System.Func{TValue,System.Threading.Tasks.Task},System.Func{TProperty,TValue},System.Func{TValue,TProperty},System.Func{TValue,TValue,bool}?,System.Func{TValue,TValue}?)"/>
    /// <param name="options">
    /// The set of mutually-exclusive options to display to the user.
    /// Typically this is backed by the full range of values that a
    /// data type can take.
    /// </param>
    /// <param name="getter">
    /// The read-accessor for the underlying value.
    /// </param>
    /// <param name="setter">
    /// The write-accessor for the underlying value.
    /// </param>
    /// <param name="property">
    /// An expression to the property of type <see cref="OptionDescriptor{TValue}"/>
    /// to expose in the viewmodel.  Typically, the value associated with the
    /// <see cref="OptionDescriptor{TValue}"/> will be the same as the value
    /// being emitted by <paramref name="propertyObservable"/>.
    /// </param>
    public static OptionListTwoWayProperty<TValue>
        GetPropertyForOptionList<TViewModel, TValue>(
            this TViewModel viewModel,
            Expression<Func<TViewModel, OptionDescriptor<TValue>>> property,
            IEnumerable<OptionDescriptor<TValue>> options,
            IObservable<TValue> propertyObservable,
            Func<TValue>? getter = null,
            Action<TValue>? setter = null,
            Func<TValue, TValue, bool>? equalityComparer = null,
            Func<TValue, TValue>? coercer = null)
        where TViewModel : ViewModelBase
    {
        if (options == null) { throw new ArgumentNullException(nameof(options)); }
        if (property == null) { throw new ArgumentNullException(nameof(property)); }
        
        // Getter and setter may be null here, unlike in GetProperty. Handling a missing accessor
        // is up to OptionListTwoWayProperty.Create.
        return OptionListTwoWayProperty.Create<TViewModel, TValue>(
            viewModel,
            property,
            options,
            propertyObservable,
            getter,
            setter,
            equalityComparer,
            coercer);
    }
    
    /// <inheritdoc cref="GetPropertyForOptionList(TViewModel,Expression{Func{TViewModel,OptionDescriptor{TValue}}},IEnumerable{OptionDescriptor{TValue}},IObservable{TValue},Func{TValue}?,Action{TValue}?,Func{TValue,TValue,bool}?,Func{TValue,TValue}?)"/>
    public static AsyncOptionListTwoWayProperty<TValue>
        GetAsyncPropertyForOptionList<TViewModel, TValue>(
            this TViewModel viewModel,
            Expression<Func<TViewModel, OptionDescriptor<TValue>>> property,
            IEnumerable<OptionDescriptor<TValue>> options,
            IObservable<TValue> propertyObservable,
            Func<System.Threading.Tasks.Task<TValue>>? getter = null,
            Func<TValue, System.Threading.Tasks.Task>? setter = null,
            Func<TValue, TValue, bool>? equalityComparer = null,
            Func<TValue, TValue>? coercer = null)
        where TViewModel : ViewModelBase
    {
        if (options == null) { throw new ArgumentNullException(nameof(options)); }
        if (property == null) { throw new ArgumentNullException(nameof(property)); }
        
        return AsyncOptionListTwoWayProperty.Create<TViewModel, TValue>(
            viewModel,
            property,
            options,
            propertyObservable,
            getter,
            setter,
            equalityComparer,
            coercer);
    }
    
    /// <summary>
    ///     Notifies observers when this viewmodel's source property is changing
    ///     to a new value (using fluent-style syntax).
    /// </summary>
    /// <param name="viewModel">
    ///     The view-model to associate with the property.
    /// </param>
    /// <param name="source">
    ///     An expression to the property triggering property changed.
    /// </param>
    /// <param name="target">
    ///     An expression to the property to invoke property changed on.
    /// </param>
    /// <typeparam name="TSender">
    ///     The type of view-model being wrapped.
    /// </typeparam>
    /// <typeparam name="TProperty">
    ///     The type of property to observe for further changes.
    /// </typeparam>
    public static void NotifyWhenChanging<TSender, TProperty>(
        this TSender viewModel,
        Expression<Func<TSender, TProperty>> source,
        Expression<Func<TSender, TProperty>> target)
        where TSender: ViewModelBase
    {
        // Same as AddPropertyUpdateNotificationPair, except both expressions must share one
        // property type.
        if (viewModel == null) { throw new ArgumentNullException(nameof(viewModel)); }
        if (source == null) { throw new ArgumentNullException(nameof(source)); }
        if (target == null) { throw new ArgumentNullException(nameof(target)); }
        
        viewModel.AddPropertyUpdateNotificationPair(
            source.GetPropertyName(),
            target.GetPropertyName());
    }

    /// <summary>
    /// Validates the owning class when any externally monitored properties
    /// change (that are plumbed into the <see cref="FluentValidation"/>
    /// chain).
    /// </summary>
    /// <param name="validatable"></param>
    /// <param name="validationConfigurer"></param>
    /// <typeparam name="T"></typeparam>
    public static void ValidateInline<T>(
        this T validatable,
        Action<InlineValidator<T>> validationConfigurer)
        where T: class, IViewModel
    {
        if (validatable == null) { throw new ArgumentNullException(nameof(validatable)); }
        if (validationConfigurer == null) { throw new ArgumentNullException(nameof(validationConfigurer)); }
        // Non-ViewModelBase implementers return without error and never get validated.
        if (validatable is not ViewModelBase vm)
        {
            return;
        }
        var validator = new InlineValidator<T>();
        validationConfigurer?.Invoke(validator);
        
        vm.AddValidator(validator);
        // Runs a full validation right away, so errors show up before the user edits anything.
        vm.Validate();
    }

    /// <summary>
    /// Uses the supplied <see cref="FluentValidation.IValidator"/> to
    /// validate the owning viewmodel when any property editor it is
    /// monitoring changes.
    /// </summary>
    /// <param name="validatable"></param>
    /// <param name="validatorExpression"></param>
    /// <typeparam name="T"></typeparam>
    /// <exception cref="ArgumentNullException"></exception>
    public static void ValidateWith<T>(
        this T validatable,
        Expression<Func<IValidator<T>>> validatorExpression)
        where T: class, IViewModel
    {
        if (validatable == null) { throw new ArgumentNullException(nameof(validatable)); }
        if (validatorExpression == null) { throw new ArgumentNullException(nameof(validatorExpression)); }
        if (validatable is not ViewModelBase vm)
        {
            return;
        }
        // The expression is compiled and run once, so a factory lambda yields a single validator
        // for the instance's lifetime. Unlike ValidateInline, no validation is run yet.
        var validator = validatorExpression.Compile()();
        
        vm.AddValidator(validator);
    }

    /// <summary>
    /// Creates a <see cref="ReadOnlyProperty{TProperty}"/>, a light-weight bootstrapping
    /// structure for rapidly creating read-only property bindable
    /// strongly-typed interactions with a fluent-style syntax.
    /// </summary>
    /// <param name="viewModel">
    /// An instance of the viewmodel being associated with the interaction.
    /// This allows for a fluent-style of invoking the API.
    /// </param>
    /// <param name="property">
    /// An expression to the property being exposed on the viewmodel.
    /// </param>
    /// <param name="propertyObservable">
    /// The backing <see cref="IObservable{T}"/> that will be monitored
    /// to propagate the property updates to the viewmodel property.
    /// </param>
    /// <returns>
    /// A read-only property, useful to indicate the underlying data source
    /// updated and should be refreshed on the viewmodel side.
    /// </returns>
    public static ReadOnlyProperty<TProperty>
        GetReadOnlyProperty<TViewModel, TProperty>(
            this TViewModel viewModel,
            Expression<Func<TViewModel, TProperty>> property,
            IObservable<TProperty> propertyObservable)
        where TViewModel : ViewModelBase
    {
        if (property == null) { throw new ArgumentNullException(nameof(property)); }
        if (propertyObservable == null) { throw new ArgumentNullException(nameof(propertyObservable)); }
        // Unlike the two-way helpers, the observable is checked here before the create call.
        return ReadOnlyProperty.Create<TViewModel, TProperty>(
            viewModel,
            property,
            propertyObservable);
    }
}
