/*
 * Turns a two-value binding into a tooltip header: the first value is the display text, and the
 * second is added in parentheses when it is a non-empty string. Converting back is not supported,
 * and the markup extension returns itself so it can be used inline in XAML.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace EvsaLix.UI.Converters
{
    /// <summary>
    /// A simple value to tooltip converter.
    /// </summary>
    /// <seealso cref="MarkupExtension"/>
    /// <seealso cref="IMultiValueConverter"/>
    public class UIToolTipHeaderConverter : MarkupExtension, IMultiValueConverter
    {
        /// <inheritdoc cref="IMultiValueConverter"/>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Exactly two values are required, so a binding with one or three values yields null.
            if (values.IsEmpty() || values.Length != 2)
            {
                return null;
            }

            // A value that is not a string becomes null, so a missing display with shortcut
            // "Ctrl+S" gives " (Ctrl+S)".
            string display = values.First() as string;
            string shortcut = values.Last() as string;

            // For example, "Save" and "Ctrl+S" give "Save (Ctrl+S)", while a null or empty
            // shortcut returns the display text alone.
            if (!string.IsNullOrEmpty(shortcut))
            {
                return display + " (" + shortcut + ")";
            }

            return display;
        }

        /// <inheritdoc cref="IMultiValueConverter"/>
        public object[] ConvertBack(
            object value,
            Type[] targetTypes,
            object parameter,
            CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc cref="MarkupExtension"/>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
