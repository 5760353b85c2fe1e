/*
 * Turns a bound Color into a new SolidColorBrush for one-way bindings, and serves as its own
 * markup extension.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace EvsaLix.UI.Converters
{
    /// <summary>
    /// Value Converter to convert a Nullable&lt:Color&gt: to a Solid color brush
    /// </summary>
    public class ColorToBrushConverter : MarkupExtension, IValueConverter
    {
        /// <summary />
        public ColorToBrushConverter()
        {
        }

        /// <see cref="IValueConverter.Convert" />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a Color, null included, falls back to Transparent, so the
            // target always gets a brush. For example, a boxed Colors.Red yields a red brush.
            Color color = (value as Color?) ?? Colors.Transparent;
            return new SolidColorBrush(color);
        }

        /// <see cref="IValueConverter.ConvertBack" />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way use is supported; turning a brush back into a color throws.
            throw new NotSupportedException();
        }

        /// <see cref="MarkupExtension.ProvideValue" />
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning itself lets the converter be written inline in XAML without declaring it
            // as a resource.
            return this;
        }
    }
}
