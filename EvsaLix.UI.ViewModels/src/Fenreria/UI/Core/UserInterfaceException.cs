/*
 * An Exception subtype with the four standard constructors passing straight to Exception;
 * GraphicsException derives from it, so catching this type also catches that one.
 */
using System;
using System.Runtime.Serialization;

namespace Fenreria.UI.Core
{
    [Serializable]
    public class UserInterfaceException : Exception
    {
		#region Constructors
		public UserInterfaceException()
        {
        }

        public UserInterfaceException(string message)
            : base(message)
        {
        }

        public UserInterfaceException(string message, Exception innerException) 
            : base(message, innerException)
        {
        }

        protected UserInterfaceException(SerializationInfo info, StreamingContext context) 
            : base(info, context)
        {
        }
	    #endregion
    }
}
