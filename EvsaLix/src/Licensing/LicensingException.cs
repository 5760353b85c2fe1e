namespace EvsaLix.Licensing
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents an error encountered during licensing checks.
    /// </summary>
    [Serializable]
    public class LicensingException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingException"/> class.
        /// </summary>
        public LicensingException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingException"/> class.
        /// </summary>
        /// <param name="info">The serialization information used to construct the exception.</param>
        /// <param name="context">The streaming context used to construct the exception.</param>
        protected LicensingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public LicensingException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The inner exception.</param>
        public LicensingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
