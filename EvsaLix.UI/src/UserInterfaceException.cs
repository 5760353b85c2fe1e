namespace EvsaLix.UI
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines the User Interface Exception class.
    /// </summary>
    [Serializable]
    public class UserInterfaceException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserInterfaceException"/> class.
        /// </summary>
        public UserInterfaceException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserInterfaceException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public UserInterfaceException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserInterfaceException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public UserInterfaceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserInterfaceException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected UserInterfaceException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
