/*
 * Negates a bool in both directions of a binding, so a two-way binding can flip a flag going to
 * the view and coming back. The class is its own markup extension, so XAML can use it inline
 * without declaring a resource.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace EvsaLix.UI.Converters
{
    public class BooleanToInverseBooleanConverter : MarkupExtension, IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value is bool)
            {
                bool toggle = (bool)value;
                return !toggle;
            }

            // Input that is not a bool, such as null, returns Binding.DoNothing, which leaves the
            // other side of the binding unchanged instead of writing a value.
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value is bool)
            {
                bool toggle = (bool)value;
                return !toggle;
            }

            return Binding.DoNothing;
        }

        #endregion

        #region MarkupExtension members

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }


        #endregion
    }
}
