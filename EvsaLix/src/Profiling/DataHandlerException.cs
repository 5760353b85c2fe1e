/*
 * Serializable exception type with four constructors: an empty one, one taking a message, one
 * taking a message and an inner exception, and the protected serialization constructor that is
 * used when the exception is deserialized.
 */
using System;
using System.Runtime.Serialization;
using EvsaLix.Results;

namespace EvsaLix.Profiling
{
    [Serializable]
    public class DataHandlerException : Exception
    {
        public DataHandlerException()
        {
        }

        public DataHandlerException(string message) : base(message)
        {
        }

        public DataHandlerException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected DataHandlerException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext) 
        {
        }
    }
}
