using System;
using System.Runtime.Serialization;

namespace EvsaLix.Syvenex.Interfaces
{
    /// <summary>
    /// Thrown for command text or arguments the Syvenex device rejects or cannot handle.
    /// </summary>
    [Serializable]
    public class InvalidSyvenexCommandException : Exception
    {
        public InvalidSyvenexCommandException() { }

        /// <summary>
        /// Serialization constructor, kept so the exception can cross serialization boundaries like
        /// the base Exception.
        /// </summary>
        protected InvalidSyvenexCommandException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public InvalidSyvenexCommandException(string message) : base(message) { }

        public InvalidSyvenexCommandException(string message, Exception innerException) : base(message, innerException) { }
    }
}
