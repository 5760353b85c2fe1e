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
    public class ShutterException : Exception
    {
        public ShutterException()
        {
        }

        protected ShutterException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public ShutterException(string message) : base(message)
        {
        }

        public ShutterException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
