/*
 * Reads a numeric result from a collection. Success requires both a NumericResultValue under the
 * identifier and a non-null payload; in every other case the out value is zero.
 */
using JetBrains.Annotations;

namespace EvsaLix.Results
{
	[PublicAPI]
	public static class ResultValueCollectionExtensions
	{
		public static bool TryGetNumericValue(this IResultValueCollection resultValueCollection, ResultValueIdentifier resultValueIdentifier, out double value)
		{
			if (resultValueCollection.TryGetValue<NumericResultValue>(resultValueIdentifier, out var resultValue))
			{
				double? value2 = resultValue?.Value;
				if (value2.HasValue)
				{
					value = resultValue.Value.Value;
					return true;
				}
			}
			value = 0.0;
			return false;
		}

		public static bool TryGetNumericValue(this IResultValueCollection resultValueCollection, ResultValueIdentifier resultValueIdentifier, out int value)
		{
			if (resultValueCollection.TryGetValue<NumericResultValue>(resultValueIdentifier, out var resultValue))
			{
				double? value2 = resultValue?.Value;
				if (value2.HasValue)
				{
					// The cast truncates toward zero, so 3.9 gives 3 and -2.7 gives -2.
					value = (int)resultValue.Value.Value;
					return true;
				}
			}
			value = 0;
			return false;
		}
	}
}
