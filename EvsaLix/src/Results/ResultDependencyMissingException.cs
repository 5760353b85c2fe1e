using System;
using System.Runtime.Serialization;

namespace EvsaLix.Results
{
    /// <summary>
    /// Thrown when a required dependent result is missing from the set.
    /// </summary>
    [Serializable]
    public class ResultDependencyMissingException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultDependencyMissingException"/> class.
        /// </summary>
        public ResultDependencyMissingException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultDependencyMissingException"/> class.
        /// </summary>
        /// <param name="message">an explanation of the error</param>
        public ResultDependencyMissingException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultDependencyMissingException"/> class.
        /// </summary>
        /// <param name="message">an explanation of the error</param>
        /// <param name="innerException">the exception that is the cause of the current exception</param>
        public ResultDependencyMissingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultDependencyMissingException"/> class with serialized data.
        /// </summary>
        /// <param name="serializationInfo">the serialized object data</param>
        /// <param name="streamingContext">the contextual information about the source or destination</param>
        protected ResultDependencyMissingException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
