/*
 * Lets a TimeSpan be edited as a time of day by pairing it with today's local date. Converting
 * back keeps only the hours, minutes and seconds.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace EvsaLix.UI.Converters
{
    /// <summary>
    /// Value Converter from Timespan to DateTime
    /// </summary>
    public class TimeSpanToDateTimeConverter : MarkupExtension, IValueConverter
    {
        /// <summary />
        public TimeSpanToDateTimeConverter()
        {
        }

        /// <see cref="IValueConverter.Convert" />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime now = DateTime.Now;

            if (!(value is TimeSpan))
            {
                // Any input that is not a TimeSpan, null included, shows as today at midnight.
                return new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
            }

            TimeSpan time = (TimeSpan)value;

            // Days and milliseconds are dropped, so 1.02:30:15.500 becomes today at 02:30:15.
            return new DateTime(now.Year, now.Month, now.Day, time.Hours, time.Minutes, time.Seconds);
        }

        /// <see cref="IValueConverter.ConvertBack" />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime))
            {
                // Any value that is not a DateTime converts back to a zero duration.
                return TimeSpan.FromMilliseconds(0);
            }

            DateTime time = (DateTime)value;

            // The date part is discarded, so the result is always less than one day.
            return new TimeSpan(time.Hour, time.Minute, time.Second);
        }

        /// <see cref="MarkupExtension.ProvideValue" />
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
