/*
 * Maps an int count to Visibility: counts at or above MinimumCount show the element, and anything
 * else gets a fallback visibility.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;

namespace EvsaLix.UI.Converters;

[ValueConversion(typeof(int), typeof(Visibility))]
public class MinimumCountToVisibilityConverter : MarkupExtension, IValueConverter
{
    public int MinimumCount { get; set; } = 1;

    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // A Visibility ConverterParameter sets the fallback; any other parameter, or none, means
        // Collapsed.
        Visibility viz = parameter as Visibility? ?? Visibility.Collapsed;

        if (value is int i)
        {
            // With the default MinimumCount of 1, a count of 0 gets the fallback and 1 is Visible.
            if (i < MinimumCount)
            {
                return viz;
            }
            
            return Visibility.Visible;
        }

        return viz;
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return this;
    }
}
