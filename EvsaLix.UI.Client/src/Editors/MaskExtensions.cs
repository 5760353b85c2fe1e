/*
 * Builds numeric display masks from a maximum value and a number of decimal places. The mask is
 * one '#' per integer digit beyond the first, a required '0' for the units digit, and then a '.'
 * followed by one '0' per decimal place when the precision is positive. The int overload widens to
 * double and uses the same builder.
 */
using System.Linq;
using System.Text;

namespace EvsaLix.UI.Editors
{
    public static class MaskExtensions
    {
        public static string GetMask(this double maxValue, int decimalPrecision)
        {
            return BuildMask(maxValue, decimalPrecision);
        }

        public static string GetMask(this int maxValue, int decimalPrecision)
        {
            return BuildMask(maxValue, decimalPrecision);
        }

        private static string BuildMask(double maxValue, int decimalPrecision)
        {
            var sb = new StringBuilder();
            sb.Append(GetPadding(maxValue));
            sb.Append('0');
            var padding = decimalPrecision > 0 ? string.Join(string.Empty, Enumerable.Range(1, decimalPrecision).Select(_ => "0")) : string.Empty;
            if (!string.IsNullOrEmpty(padding))
            {
                sb.Append('.');
                sb.Append(padding);
            }

            return sb.ToString();
        }

        private static string GetPadding(double maxValue)
        {
            if (maxValue <= 0)
            {
                return "0";
            }

            // n is the number of integer digits minus one, so 500 gives floor(2.70 + 1) - 1 = 2
            // and the mask '##0'. Any value below 10, fractions included, gets a single '#'.
            var n = (int)System.Math.Floor(System.Math.Log10(maxValue) + 1) - 1;
            return n <= 0
                ? "#"
                : string.Join(string.Empty, Enumerable.Range(1, n).Select(_ => "#"));
        }
    }
}
