/*
 * Turns result values into display text. The untyped Stringify checks the runtime type and
 * forwards to the typed overloads; a missing value in them gives "---". Numbers and dates take an
 * explicit format first, then the translator's DefaultFormat, and are formatted with the current
 * culture.
 */
using System;
using System.Globalization;
using EvsaLix.Results.Translation;
using JetBrains.Annotations;

namespace EvsaLix.Results
{
	[PublicAPI]
	public static class ResultValueStringifier
	{
		public const string EMPTY_VALUE = "---";
		private const string DEFAULT_DATE_TIME_FORMAT = "o";

		public static string Stringify(this IResultValue resultValue, IResultValueTranslator translator = null, string formatString = null)
		{
			if (resultValue == null)
			{
				throw new ArgumentNullException("resultValue");
			}
			NumericResultValue numericResultValue = resultValue as NumericResultValue;
			if (numericResultValue != null)
			{
				return numericResultValue.Stringify(translator, formatString);
			}
			BooleanResultValue booleanResultValue = resultValue as BooleanResultValue;
			if (booleanResultValue != null)
			{
				return booleanResultValue.Stringify();
			}
			StringResultValue stringResultValue = resultValue as StringResultValue;
			if (stringResultValue != null)
			{
				return stringResultValue.Stringify();
			}
			DateTimeResultValue dateTimeResultValue = resultValue as DateTimeResultValue;
			if (dateTimeResultValue != null)
			{
				return dateTimeResultValue.Stringify(translator, formatString);
			}
			// Other types fall back to Value.ToString(), and a null payload gives null, not "---".
			// An EnumResultValue gives the member name, and an ErrorResultValue gives tuple text
			// such as "(message, trace)".
			return resultValue.Value?.ToString();
		}

		public static string Stringify(this NumericResultValue numericResultValue, IResultValueTranslator translator = null, string formatString = null)
		{
			double? value = numericResultValue?.Value;
			if (!value.HasValue)
			{
				return "---";
			}
			// Only null counts as missing; an explicit empty format is kept and the translator's
			// default is not used.
			bool flag = formatString == null;
			if (flag)
			{
				formatString = translator?.DefaultFormat;
			}
			// If Translate gives null, the raw number is used. For example, 2.5 with format "F2"
			// gives "2.50" in en-US and "2,50" in de-DE.
			return (translator?.Translate(numericResultValue.Value.Value) ?? numericResultValue.Value.Value).ToString(formatString, CultureInfo.CurrentCulture);
		}

		public static string Stringify(this BooleanResultValue booleanResultValue)
		{
			bool? value = booleanResultValue?.Value;
			if (!value.HasValue)
			{
				return "---";
			}
			// Boolean formatting gives "True" or "False" whatever the culture.
			return booleanResultValue.Value.Value.ToString(CultureInfo.CurrentCulture);
		}

		public static string Stringify(this StringResultValue stringResultValue)
		{
			return stringResultValue?.Value ?? "---";
		}

		public static string Stringify(this DateTimeResultValue dateTimeResultValue, IResultValueTranslator translator = null, string formatString = null)
		{
			DateTime? value = dateTimeResultValue?.Value;
			if (!value.HasValue)
			{
				return "---";
			}
			bool flag = formatString == null;
			if (flag)
			{
				// With neither format nor translator, "o" produces round-trip ISO 8601 text such
				// as 2024-01-02T03:04:05.0000000. The translator supplies only the format here; no
				// Translate call is made.
				formatString = (translator?.DefaultFormat ?? "o");
			}
			return dateTimeResultValue.Value.Value.ToString(formatString, CultureInfo.CurrentCulture);
		}
	}
}
