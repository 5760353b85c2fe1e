/*
 * Serializable exception type with empty, message, and message-with-inner-exception constructors,
 * plus the protected constructor used when it is deserialized.
 */
using System;
using System.Runtime.Serialization;
using EvsaLix.Results;

namespace EvsaLix.Rasl
{
    [Serializable]
    public class RailException : Exception
    {
        public RailException()
        {
        }

        protected RailException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public RailException(string message) : base(message)
        {
        }

        public RailException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
