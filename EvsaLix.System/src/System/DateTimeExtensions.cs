namespace System
{
    /// <summary>
    /// Extension methods for working with dates and times.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Captured once when the type initializes, so later changes to the thread's culture do not
        /// change the pattern. With en-US this is "M/d/yyyy HH:mm:ss.fff", and the hours always use
        /// 24-hour form.
        /// </summary>
        private static readonly string DisplayFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " HH:mm:ss.fff";

        /// <summary>
        /// Formats the date and time for display.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns></returns>
        public static string FormatForDisplay(this DateTime dateTime) => dateTime.ToString(DisplayFormat, System.Globalization.CultureInfo.CurrentCulture);

        /// <summary>
        /// The "o" pattern ignores the provider and writes seven fractional digits plus "Z" or an
        /// offset by Kind. Parsing with RoundtripKind restores that Kind.
        /// </summary>
        private const string TIME_STAMP_FORMAT = "o";

        /// <summary>
        /// Formats the date and time as a roundtrip timestamp as 'o'.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns>The format as a string.</returns>
        public static string FormatAsTimestamp(this DateTime dateTime) => dateTime.ToString(TIME_STAMP_FORMAT, System.Globalization.CultureInfo.CurrentCulture);

        /// <summary>
        /// Tries to parse a string as a roundtrip timestamp as 'o'.
        /// </summary>
        /// <param name="timestamp">The timestamp to parse.</param>
        /// <param name="dateTime">The date time value.</param>
        /// <returns>True if the value is able to parse, false otherwise.</returns>
        public static bool TryParseTimestamp(string timestamp, out DateTime dateTime) =>
            DateTime.TryParseExact(timestamp, TIME_STAMP_FORMAT, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.RoundtripKind, out dateTime);

    }
}
