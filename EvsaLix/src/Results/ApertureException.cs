/*
 * Exception type with no members of its own; it carries a message and an optional inner exception,
 * and the protected constructor lets binary serialization rebuild it.
 */
using System;
using System.Runtime.Serialization;

namespace EvsaLix.Results
{
	[Serializable]
	public class ApertureException : Exception
	{
		public ApertureException()
		{
		}

		protected ApertureException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public ApertureException(string message)
			: base(message)
		{
		}

		public ApertureException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
