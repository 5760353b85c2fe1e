using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace EvsaLix.UI.Converters;

/// <summary>
/// Halves a value for sizing template geometry or other uses
/// such as assigning the negative half to a left or top coordinate.
/// </summary>
public sealed class HalvingConverter : MarkupExtension, IValueConverter
{
    /// <summary>
    /// When set, the half is made negative, for example to offset a left or top coordinate.
    /// </summary>
    public bool Negate { get; set; }

    public object Convert( object? value, Type? targetType,
                           object? parameter, CultureInfo? culture )
    {
        // Negative input is treated as zero before halving, so -10 gives 0 and 10 gives 5, or -5
        // when Negate is set.
        var half = Math.Max( 0, System.Convert.ToDouble( value,
                                                         CultureInfo.InvariantCulture ) ) / 2;

        if( Negate )
        {
            half *= -1;
        }

        return half;
    }

    public object ConvertBack( object? value, Type? targetTypes,
                               object? parameter, CultureInfo? culture )
    {
        // Only one-way bindings are supported.
        throw new NotSupportedException();
    }

    public override object ProvideValue( IServiceProvider serviceProvider )
    {
        return this;
    }
}
