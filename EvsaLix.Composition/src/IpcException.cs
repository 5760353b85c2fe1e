using System;
using System.Runtime.Serialization;

namespace EvsaLix.Composition
{
    /// <summary>
    /// A call to another process failed; serialized exceptions of remote-call types become this.
    /// </summary>
    [Serializable]
    public class IpcException : ServiceException
    {
        public IpcException(string message) : base(message) {}

        public IpcException(string message, Exception innerException) : base(message, innerException) {}

        public IpcException() {}

        protected IpcException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext) {}
    }
}
