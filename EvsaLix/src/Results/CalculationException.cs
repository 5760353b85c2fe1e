/*
 * Exception type with no members of its own; it carries a message and an optional inner exception,
 * and the protected constructor lets binary serialization rebuild it.
 */
using System;
using System.Runtime.Serialization;

namespace EvsaLix.Results
{
	[Serializable]
	public class CalculationException : Exception
	{
		public CalculationException()
		{
		}

		protected CalculationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public CalculationException(string message)
			: base(message)
		{
		}

		public CalculationException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
