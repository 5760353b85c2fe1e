using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using EvsaLix.Extensions.ValueTypes;

namespace EvsaLix.UI.Converters;

/// <summary>
/// Converts a double to a double within a range.
/// </summary>
/// <remarks>
/// <para>
/// The <see cref="DoubleRangeConverter"/> checks a double against a <see cref="Range{T}"/>
/// of <see cref="Double"/> values. If the value is less than the range's <see cref="Range{T}.Min"/>,
/// the minimum value is returned. If the value exceeds <see cref="Range{T}.Max"/>,
/// the maximum value is used.
/// </para>
/// <para>
/// The specified <see cref="Range{T}"/> must be specified as the converter's ConverterParameter,
/// otherwise the double subject to conversion will be unchanged.
/// </para>
/// <para>
/// No backwards conversion is supported by this converter.
/// </para>
/// </remarks>
public class DoubleRangeConverter : MarkupExtension, IValueConverter
{
    public virtual object? Convert( object? value, Type targetType,
                                    object? parameter, CultureInfo culture )
    {
        // A null source yields null rather than zero.
        if( value is null )
        {
            return null;
        }

        // The value is parsed with the current culture, so a string source such as "1,5" reads as
        // 1.5 only under a culture that uses a comma as its decimal separator.
        var inpt = System.Convert.ToDouble( value, CultureInfo.CurrentCulture );

        // Any parameter other than a Range of double, including a Range of int, leaves the value
        // unclamped.
        if( parameter is Range<double> mm )
        {
            if( inpt < mm.Min )
            {
                return mm.Min;
            }

            if( inpt > mm.Max )
            {
                return mm.Max;
            }
        }

        return inpt;
    }

    /// <summary>
    /// Hands the value back unchanged, so a two-way binding writes the clamped value to the source
    /// as is.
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
