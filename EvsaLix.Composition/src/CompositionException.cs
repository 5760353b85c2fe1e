using System;
using System.Runtime.Serialization;

namespace EvsaLix.Composition
{
    /// <summary>
    /// A composition host was set up wrongly, such as a registration made twice or missing.
    /// </summary>
    [Serializable]
    public class CompositionException : ServiceException
    {
        public CompositionException(string message) : base(message) {}

        public CompositionException(string message, Exception innerException) : base(message, innerException) {}

        public CompositionException() {}

        protected CompositionException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext) {}
    }
}
