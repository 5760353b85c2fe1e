/*
 * Multi-value converter that passes the third bound value through unchanged, and can be used
 * directly as a XAML markup extension.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace EvsaLix.UI.Shell.Converters
{
    public class GlyphTemplateConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Any binding count other than exactly three yields null. With three values, the first two
        /// are ignored.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 3)
            {
                return null;
            }

            return values[2];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returning the instance lets XAML use the converter inline, without declaring a resource.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
