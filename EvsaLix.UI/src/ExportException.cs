namespace EvsaLix.UI
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines the Export Exception class.
    /// </summary>
    [Serializable]
    public class ExportException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportException"/> class.
        /// </summary>
        public ExportException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ExportException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public ExportException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected ExportException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
