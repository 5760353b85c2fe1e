/*
 * Serializable exception type with an empty constructor, a message constructor, a
 * message-and-inner-exception constructor, and the protected constructor used for deserialization.
 */
using System;
using System.Runtime.Serialization;
using EvsaLix.Results;

namespace EvsaLix.Rasl
{
    [Serializable]
    public class AttenuatorException : Exception
    {
        public AttenuatorException()
        {
        }

        protected AttenuatorException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public AttenuatorException(string message) : base(message)
        {
        }

        public AttenuatorException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
