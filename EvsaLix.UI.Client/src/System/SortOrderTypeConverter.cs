/*
 * Turns a string or int into a SortOrder and a SortOrder back into its invariant-culture number.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace EvsaLix.Extensions.ValueTypes
{
    /// <summary>
    /// Lets XAML set a SortOrder from its number, e.g. SortOrder="100".
    /// </summary>
    public sealed class SortOrderTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || sourceType == typeof(int) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return value switch
            {
                string text => new SortOrder(int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture)),
                int number => new SortOrder(number),
                _ => base.ConvertFrom(context, culture, value)
            };
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is SortOrder sortOrder)
            {
                // Gives "100" for SortOrder(100), which ConvertFrom reads back as the same value.
                return sortOrder.Value.ToString(CultureInfo.InvariantCulture);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
