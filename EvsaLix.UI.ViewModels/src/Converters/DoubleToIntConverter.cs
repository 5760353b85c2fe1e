using System;
using System.Globalization;
using System.Windows.Markup;
using EvsaLix.Extensions.ValueTypes;

namespace EvsaLix.UI.Converters;

/// <summary>
/// Converts a double to an integer within a range.
/// </summary>
/// <remarks>
/// <para>
/// The <see cref="DoubleToIntConverter"/> checks an integer against a <see cref="Range{T}"/>
/// of <see cref="Int32"/> values. If the value is less than the range's <see cref="Range{T}.Min"/>,
/// the minimum value is returned. If the value exceeds <see cref="Range{T}.Max"/>,
/// the maximum value is used.
/// </para>
/// <para>
/// The specified <see cref="Range{T}"/> must be specified as the converter's ConverterParameter,
/// otherwise the value is only limited to the range of <see cref="Int32"/>.
/// </para>
/// </remarks>
public class DoubleToIntConverter : IntRangeConverter
{
    public override object ConvertBack(
        object? value, Type targetType, object? parameter,
        CultureInfo culture )
    {
        // With a range of 0 to 10, a source of 7 becomes 7, and editing the target to 12.9 writes
        // 12 back through this method.
        var doubleVal = System.Convert.ToDouble( value, CultureInfo.CurrentCulture );

        // Values beyond Int32 are pinned to its limits before the cast, because casting an
        // out-of-range double to int gives an unspecified result.
        if( doubleVal > int.MaxValue )
        {
            return int.MaxValue;
        }

        if( doubleVal < int.MinValue )
        {
            return int.MinValue;
        }

        // The cast truncates toward zero, so 3.9 becomes 3 and -3.9 becomes -3.
        return ( int )doubleVal;
    }

    public override object ProvideValue( IServiceProvider serviceProvider )
    {
        return this;
    }
}
