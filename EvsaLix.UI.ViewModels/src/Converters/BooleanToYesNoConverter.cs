/*
 * Shows a bool as the Yes or No string held by SPResource and parses that text back into a bool.
 * Input that is not a bool, such as null, displays as No. The class is its own markup extension,
 * so XAML can use it inline.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace EvsaLix.UI.Converters
{
    /// <summary>
    /// Converts a Boolean value to the string "Yes" or "No" for UI display.
    /// </summary>
    public class BooleanToYesNoConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// XAML needs a public parameterless constructor to create the converter as a markup
        /// extension.
        /// </summary>
        public BooleanToYesNoConverter() : base()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                if (!(bool)value)
                {
                    return SPResource.No;
                }
                else
                {
                    return SPResource.Yes;
                }
            }
            else
            {
                return SPResource.No;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var stringValue = value as string;
            // Text is compared without regard to letter case. Anything that matches neither string
            // converts back to false, the same as No, so ConvertBack gives true only for the Yes
            // text.
            if (StringExtensions.CaseInsensitiveEquals(SPResource.Yes, stringValue))
                return true;
            else if (StringExtensions.CaseInsensitiveEquals(SPResource.No, stringValue))
                return false;
            else
                return false;

        }

        #region MarkupExtension members

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }


        #endregion MarkupExtension members

    }
}
