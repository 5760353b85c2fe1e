/*
 * Combines several bound values into one bool for a WPF multi-binding. The result is true only
 * when every value is a bool and every one is true. Any value that is not a bool, such as null or
 * an unset binding value, returns false at once.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace EvsaLix.UI.Converters
{
    public class AndMultiConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var result = true;

            foreach(var v in values)
            {
                if(!(v is bool b))
                {
                    return false;
                }

                // An empty values array skips the loop and yields true.
                result &= b;
            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
