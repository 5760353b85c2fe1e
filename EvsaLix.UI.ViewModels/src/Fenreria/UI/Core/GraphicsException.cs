/*
 * A UserInterfaceException subtype with the four standard exception constructors, each passing
 * straight to the base; the protected one lets serialization rebuild it.
 */
using System;
using System.Runtime.Serialization;

namespace Fenreria.UI.Core
{
    [Serializable]
    public class GraphicsException : UserInterfaceException
    {
		#region Constructors
		public GraphicsException()
        {
        }

        public GraphicsException(string message)
            : base(message)
        {
        }

        public GraphicsException(string message, Exception innerException) 
            : base(message, innerException)
        {
        }

        protected GraphicsException(SerializationInfo info, StreamingContext context) 
            : base(info, context)
        {
        }
	    #endregion
    }
}
