/*
 * Adds numeric values from a multi-binding into one double, optionally negated, and returns itself
 * from markup so it can be declared inline in a binding.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace EvsaLix.UI.Converters
{
    /// <summary>
    /// Sums every IConvertible input as double, skipping the rest, e.g. {2, "3", null} gives 5.0,
    /// or -5.0 with Negate set.
    /// </summary>
    public sealed class AdditionMultiConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Strings that fail to parse in the current culture are dropped, not thrown on; the
            // parse also uses the current culture, so both agree. A bool counts as 1 or 0, e.g.
            // {true, 2} gives 3.0.
            var sum = values.OfType<IConvertible>()
                .Where(v => !(v is string s) || double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out _))
                .Select(v => System.Convert.ToDouble(v))
                .Sum();

            if(this.Negate)
            {
                sum *= -1.0;
            }

            // The result is always a boxed double, whatever targetType asks for; no inputs give
            // 0.0.
            return sum;
        }

        public bool Negate { get; set; }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way only: a sum cannot be split back into its inputs.
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
