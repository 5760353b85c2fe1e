using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace EvsaLix.Performax
{
    /// <summary>
    /// Represents the exceptions that can occur when working with Performax hardware.
    /// </summary>
    [Serializable]
    public class PerformaxException : Exception
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PerformaxException()
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">The object that holds the information to deserialize.</param>
        /// <param name="context">Contextual information about the source or destination.</param>
        protected PerformaxException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PerformaxException class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public PerformaxException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PerformaxException class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
        public PerformaxException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Gets an exception based on the last Win32 error code.
        /// </summary>
        /// <param name="message">The message explaining the error that occurred.</param>
        /// <returns>The Win32 exception</returns>
        internal static PerformaxException GetLastErrorException(string message)
        {
            // Call this right after the failing native call. Any other call in between can replace
            // the thread's last error. The code goes into the Win32Exception inner exception as
            // NativeErrorCode, together with the system's message for it, while the message passed
            // here says which operation failed.
            return new PerformaxException(message, new Win32Exception(Marshal.GetLastWin32Error()));
        }
    }
}
