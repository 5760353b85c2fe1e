namespace EvsaLix.UI
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines the Graphics Exception class.
    /// </summary>
    [Serializable]
    public class GraphicsException : UserInterfaceException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicsException"/> class.
        /// </summary>
        public GraphicsException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicsException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public GraphicsException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicsException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public GraphicsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicsException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected GraphicsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
