/*
 * Validates a property with two delegates. An optional converter turns the raw value into T, and a
 * plain cast is used when no converter is given. The required validator then returns a message
 * string, which may be null.
 */
namespace EvsaLix.UI.ViewModels;

using System;
using System.Linq.Expressions;

public class AnonymousPropertyValidator<T> : PropertyValidator<T>
{
    private readonly Func<object?, T> _converter;
    private readonly Func<T, string?> _validator;

    public AnonymousPropertyValidator(Func<T, string?> validator, Func<object?, T> converter)
    {
        _validator = validator ?? throw new ArgumentNullException(nameof(validator));
        _converter = converter;
    }

    protected override bool TryConvert(object value, out T convertedValue)
    {
        // Any exception from the converter or the cast is swallowed and reported as a failed
        // conversion with a default value.
        try
        {
            convertedValue = _converter != null ? _converter(value) : (T)value;
            return true;
        }
        catch
        {
            convertedValue = default!;
            return false;
        }
    }

    protected override string? Validate(T value)
    {
        return _validator(value);
    }
}
