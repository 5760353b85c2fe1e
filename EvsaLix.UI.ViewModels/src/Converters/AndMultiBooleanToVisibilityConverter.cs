using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace EvsaLix.UI.Converters
{
    /// <summary>
    /// This converter takes a number of <see cref="Nullable{Boolean}"/> values and applies an AND operation on each of them.
    /// If any of the values is not or cannot be converted into a proper <see cref="Nullable{Boolean}"/>, or if any of the values is <see langword="null"/>,
    /// the result of <see cref="Convert"/> is <see cref="Visibility.Hidden"/> by default.
    /// This can be overridden by setting a <see cref="Visibility"/> value or a <see cref="string"/> representing that value as the parameter of <see cref="Convert"/>.
    /// </summary>
    public class AndMultiBooleanToVisibilityConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Returns a new <see cref="Visibility"/> value, recalculated from the input binding value.
        /// </summary>
        /// <param name="values">The collection of input values.</param>
        /// <param name="targetType">The target <see cref="Type"/>.</param>
        /// <param name="parameter">
        /// An optional <see cref="Visibility"/> value or a <see cref="string"/> representing the <see cref="Visibility"/>
        /// result in case of some invalid, or missing input values.
        /// </param>
        /// <param name="culture">The possibly provided <see cref="CultureInfo"/> instance.</param>
        /// <returns>A new <see cref="Visibility"/> value, attached to the target control.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var noValue = Visibility.Hidden;

            if(parameter is Visibility visibility)
            {
                noValue = visibility;
            }
            else if(parameter is string strVisibility)
            {
                // An unparseable string leaves noValue at its default, since TryParse writes the
                // default on failure.
                Enum.TryParse(strVisibility, ignoreCase: true, out noValue);
            }

            // An empty set of values gives Visible.
            foreach(var value in values)
            {
                if(!(value is bool booleanValue))
                {
                    return noValue;
                }

                if(!booleanValue)
                {
                    return noValue;
                }
            }

            return Visibility.Visible;
        }

        /// <inheritdoc/>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();

        /// <inheritdoc/>
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
