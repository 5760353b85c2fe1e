using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace EvsaLix.UI.Converters
{
    /// <summary>
    /// A multi value converter that returns the bound value found at the index given by the converter parameter.
    /// The parameter may be an integer or a string holding an integer; when it is missing the first value is used.
    /// Converting back places the value at that index and leaves all other bindings untouched.
    /// </summary>
    [SuppressMessage("ReSharper", "CommentTypo")]
    public class GridRowDataMultiConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>Initializes new GridRowDataMultiConverter</summary>
        public GridRowDataMultiConverter()
        {
        }

        /// <summary />
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            int index;

            // A string parameter that does not parse leaves index at 0, the same as a missing or
            // non-integer parameter, so both fall back to the first value.
            string parameterAsString = parameter as string;
            if (parameterAsString != null)
            {
                int.TryParse(parameterAsString, NumberStyles.Integer, CultureInfo.InvariantCulture, out index);
            }
            else
            {
                index = (parameter as int?).GetValueOrDefault();
            }

            // An index outside the values, for example 3 with two bindings or a negative number,
            // yields null instead of throwing.
            if ((values.Length - 1 >= index) && (index >= 0))
            {
                return values[index];
            }

            return null;
        }

        /// <summary />
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Every slot starts as Binding.DoNothing so only the source at the chosen index is
            // written back.
            object[] returnArray = new object[targetTypes.Length];

            int index;

            string parameterAsString = parameter as string;
            if (parameterAsString != null)
            {
                int.TryParse(parameterAsString, NumberStyles.Integer, CultureInfo.InvariantCulture, out index);
            }
            else
            {
                index = (parameter as int?).GetValueOrDefault();
            }

            for (int i = 0; i < returnArray.Length; i++)
            {
                returnArray[i] = Binding.DoNothing;
            }


            // Unlike Convert, there is no range check here: an index outside targetTypes throws.
            returnArray[index] = value;

            return returnArray;
        }

        /// <summary />
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
