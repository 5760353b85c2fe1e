using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using EvsaLix.Extensions.ValueTypes;

namespace EvsaLix.UI.Converters;

/// <summary>
/// Converts a double to an integer within a range.
/// </summary>
/// <remarks>
/// <para>
/// The <see cref="IntRangeConverter"/> checks a value against a <see cref="Range{T}"/>
/// of <see cref="Int32"/> values. If the value is less than the range's <see cref="Range{T}.Min"/>,
/// the minimum value is returned. If the value exceeds <see cref="Range{T}.Max"/>,
/// the maximum value is used.
/// </para>
/// <para>
/// The specified <see cref="Range{T}"/> must be specified as the converter's ConverterParameter,
/// otherwise the value is only limited to the range of <see cref="Int32"/>.
/// </para>
/// </remarks>
public class IntRangeConverter : MarkupExtension, IValueConverter
{
    public virtual object? Convert( object? value, Type targetType,
                                    object? parameter, CultureInfo culture )
    {
        // A null source converts to 0, which the range then clamps as usual.
        var valueToConvert = System.Convert.ToDouble( value, CultureInfo.CurrentCulture );

        // The range bounds are checked before the Int32 limits and are returned without
        // truncation.
        if( parameter is Range<int> mm )
        {
            if( valueToConvert < mm.Min )
            {
                return mm.Min;
            }

            if( valueToConvert > mm.Max )
            {
                return mm.Max;
            }
        }

        if( valueToConvert > int.MaxValue )
        {
            return int.MaxValue;
        }

        if( valueToConvert < int.MinValue )
        {
            return int.MinValue;
        }

        // A value inside the range is truncated toward zero, so 4.7 becomes 4 and -4.7 becomes -4.
        return ( int )valueToConvert;
    }

    /// <summary>
    /// Hands the value back unchanged, and the subclass overrides this to clamp to Int32.
    /// </summary>
    public virtual object ConvertBack( object? value, Type targetType,
                                       object? parameter, CultureInfo culture )
    {
        return value!;
    }

    public override object ProvideValue( IServiceProvider serviceProvider )
    {
        return this;
    }
}
