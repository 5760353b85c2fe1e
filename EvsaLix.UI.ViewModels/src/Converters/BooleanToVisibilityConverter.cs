/*
 * Maps a bool to Visibility: true shows the element and false hides it. The hidden state is Hidden
 * by default, or the Visibility given as parameter, either as a value or as its name in any letter
 * case.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace EvsaLix.UI.Converters
{
    public class BooleanToVisibilityConverter : MarkupExtension, IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var noValue = Visibility.Hidden;

            if(parameter is Visibility)
            {
                noValue = (Visibility)parameter;
            }
            else if(parameter is string)
            {
                Enum.TryParse((string)parameter, ignoreCase: true, result: out noValue);
            }

            bool toggle = false;
            // A null or non-bool value counts as false, so the element gets the hidden state.
            if(value is bool)
                toggle = (bool)value;

            return toggle ? Visibility.Visible : noValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility? visibility = value as Visibility?;
            // The as-cast gives null for any value that is not a Visibility, and null is not
            // Visible, so such input converts back to false, as do Hidden and Collapsed.
            return visibility == Visibility.Visible;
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
