namespace EvsaLix.Profiling
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Exception thrown when an error occurs while handling raw data in the pipeline.
    /// </summary>
    [Serializable]
    public class RawDataHandlingException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RawDataHandlingException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public RawDataHandlingException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RawDataHandlingException"/> class with a specified error message
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public RawDataHandlingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RawDataHandlingException"/> class.
        /// </summary>
        public RawDataHandlingException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RawDataHandlingException"/> class with serialized data.
        /// </summary>
        /// <param name="serializationInfo">The object that holds the serialized object data.</param>
        /// <param name="streamingContext">The contextual information about the source or destination.</param>
        protected RawDataHandlingException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
