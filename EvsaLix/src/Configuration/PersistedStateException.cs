/*
 * Exception for failures while persisting state, offering the usual message and inner-exception
 * constructors plus the protected one that rebuilds an instance from serialized data.
 */
using System.Runtime.Serialization;

namespace EvsaLix.Configuration
{
    /// <summary>
    /// Represents errors that occur while persisting state information.
    /// </summary>
    [Serializable]
    public class PersistedStateException : Exception
    {
        public PersistedStateException()
        {
        }

        public PersistedStateException(string message) : base(message)
        {
        }

        public PersistedStateException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected PersistedStateException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
