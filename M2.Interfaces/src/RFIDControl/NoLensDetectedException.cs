/*
 * Exception for a missing lens that offers the usual set of constructors; [Serializable] and the
 * protected constructor below let it be serialized across boundaries such as remoting.
 */
using System;

namespace M2.Interfaces.RFIDControl
{
    [Serializable]
    public class NoLensDetectedException : Exception
    {
        public NoLensDetectedException()
        {
        }

        public NoLensDetectedException(string message) : base(message)
        {
        }

        public NoLensDetectedException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// The formatter calls this when deserializing; the class adds no fields, so the base
        /// constructor restores all of the state.
        /// </summary>
        protected NoLensDetectedException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
