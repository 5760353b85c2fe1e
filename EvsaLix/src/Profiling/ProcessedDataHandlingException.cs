namespace EvsaLix.Profiling
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Exception thrown when an error occurs while handling processed data in the pipeline.
    /// </summary>
    [Serializable]
    public class ProcessedDataHandlingException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessedDataHandlingException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public ProcessedDataHandlingException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessedDataHandlingException"/> class with a specified error message
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public ProcessedDataHandlingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessedDataHandlingException"/> class.
        /// </summary>
        public ProcessedDataHandlingException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessedDataHandlingException"/> class with serialized data.
        /// </summary>
        /// <param name="serializationInfo">The object that holds the serialized object data.</param>
        /// <param name="streamingContext">The contextual information about the source or destination.</param>
        protected ProcessedDataHandlingException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
