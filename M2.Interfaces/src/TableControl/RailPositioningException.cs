/*
 * Exception for rail positioning failures that offers the usual set of constructors;
 * [Serializable] lets it be serialized.
 */
using System;

namespace M2.Interfaces.TableControl
{
    [Serializable]
    public class RailPositioningException : Exception
    {
        public RailPositioningException()
        {
        }

        public RailPositioningException(string message) : base(message)
        {
        }

        public RailPositioningException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception during deserialization by forwarding to the base, since there are
        /// no extra fields.
        /// </summary>
        protected RailPositioningException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
