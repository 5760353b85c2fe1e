/*
 * Exception for attenuation failures that offers the usual set of constructors; [Serializable]
 * lets it be serialized, for example across remoting.
 */
using System;

namespace M2.Interfaces.TableControl
{
    [Serializable]
    public class AttenuationException : Exception
    {
        
        public AttenuationException()
        {
        }

        public AttenuationException(string message) : base(message)
        {
        }

        public AttenuationException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Used by the formatter when deserializing; no fields are added, so the base class
        /// restores everything.
        /// </summary>
        protected AttenuationException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
