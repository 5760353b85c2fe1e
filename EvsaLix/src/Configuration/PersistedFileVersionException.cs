/*
 * Exception for persisted files of an older version, with the standard message and inner-exception
 * constructors plus a protected one that rebuilds an instance from serialized data for
 * [Serializable]-based serialization.
 */
using System.Runtime.Serialization;

namespace EvsaLix.Configuration
{
    /// <summary>
    /// Represents errors that occur due to persisted files being old version
    /// </summary>
    [Serializable]
    public class PersistedFileVersionException : Exception
    {
        public PersistedFileVersionException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public PersistedFileVersionException()
        {
        }

        public PersistedFileVersionException(string message) : base(message)
        {
        }

        protected PersistedFileVersionException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }
    }
}
