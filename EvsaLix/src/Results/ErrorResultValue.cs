/*
 * Result value reporting a failed calculation. Its payload is a tuple of message and stack trace.
 * A null message is replaced by the fixed unknown-error text, while the stack trace may stay null.
 */
using JetBrains.Annotations;
using MessagePack;
using MessagePack.Formatters;

namespace EvsaLix.Results
{
	[MessagePackFormatter(typeof(ErrorResultValueMessagePackFormatter))]
	public sealed class ErrorResultValue : ResultValue<(string message, string stackTrace)>
	{
		private const string UnkownErrorMessage = "An unknown error occurred during result calculation";

		public ErrorResultValue(ResultValueIdentifier resultValueIdentifier, [CanBeNull] string errorMessage = null, [CanBeNull] string errorStackTrace = null)
			: base(resultValueIdentifier, (message: errorMessage ?? "An unknown error occurred during result calculation", stackTrace: errorStackTrace))
		{
		}
	}
}
