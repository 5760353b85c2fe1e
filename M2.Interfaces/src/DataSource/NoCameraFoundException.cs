/*
 * An exception type that adds no fields of its own, so the message and inner exception it gets
 * from Exception are all it carries.
 */
using System;

namespace M2.Interfaces.DataSource
{
    /// <summary>
    /// Runtime serialization needs this attribute as well as the info and context constructor
    /// below.
    /// </summary>
    [Serializable]
    public class NoCameraFoundException : Exception
    {
        public NoCameraFoundException()
        {
        }

        public NoCameraFoundException(string message) : base(message)
        {
        }

        /// <summary>
        /// The inner argument becomes InnerException, so the original cause stays attached.
        /// </summary>
        public NoCameraFoundException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Public deserialization constructor. It restores the message and inner exception.
        /// </summary>
        public NoCameraFoundException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
