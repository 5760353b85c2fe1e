/*
 * General exception for run failures that offers the usual set of constructors; [Serializable] and
 * the protected serialization constructor let it be rebuilt after crossing a remoting boundary.
 */
using System;
using System.Runtime.Serialization;

namespace M2.Interfaces.ResultEngine
{
    [Serializable]
    public class RunException : Exception
    {
        public RunException()
        {
        }

        public RunException(string message) : base(message)
        {
        }

        public RunException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected RunException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
