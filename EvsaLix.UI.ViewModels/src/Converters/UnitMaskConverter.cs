using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace EvsaLix.UI.Converters
{
    /// <summary>
    /// Converts a value to a string formatted according to <see cref="MaskFormat"/>.
    /// </summary>
    /// <seealso cref="MarkupExtension" />
    /// <seealso cref="IValueConverter" />
    public class UnitMaskConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Gets or sets the mask format.
        /// </summary>
        /// <value>
        /// The mask format.
        /// </value>
        public string MaskFormat { get; set; }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Without a mask there is nothing to format, so the binding gets null and falls back
            // to its own null handling.
            if (string.IsNullOrEmpty(MaskFormat))
            {
                return null;
            }

            // Only strings are formatted; any other value, numbers included, is formatted as an
            // empty string rather than through its own ToString.
            string temp = value as string;
            if (temp == null)
            {
                // The mask still renders with an empty argument, so a mask of "{0} mm" shows " mm"
                // when the value is missing.
                return string.Format(CultureInfo.InvariantCulture, MaskFormat, string.Empty);
            }

            // The invariant culture keeps the output the same whatever culture the binding passes
            // in. A mask without a {0} placeholder simply ignores the value, while a malformed
            // mask makes string.Format throw.
            return string.Format(CultureInfo.InvariantCulture, MaskFormat, temp);
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// When implemented in a derived class, returns an object that is provided as the value of the target property for this markup extension.
        /// </summary>
        /// <param name="serviceProvider">A service provider helper that can provide services for the markup extension.</param>
        /// <returns>
        /// The object value to set on the property where the extension is applied.
        /// </returns>
        /// <seealso cref="MarkupExtension" />
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
