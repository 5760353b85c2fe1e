using System;
using System.Runtime.Serialization;

namespace EvsaLix;

/// <summary>
///     Provides base functionality for service related exceptions.  This should be the type inherited from for all
///     service related exception that are not logic (aka argument null type) issues.
///     <remarks>Follows design guideline of providing all major constructors.</remarks>
/// </summary>
[Serializable]
public class ServiceException : Exception
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="ServiceException" /> class.
    /// </summary>
    /// <param name="message">The message.</param>
    public ServiceException(string message) : base(message) {}

    /// <summary>
    ///     Initializes a new instance of the <see cref="ServiceException" /> class.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="innerException">The inner exception.</param>
    public ServiceException(string message, Exception innerException) : base(message, innerException) {}

    /// <summary>
    ///     Initializes a new instance of the <see cref="ServiceException" /> class.
    /// </summary>
    public ServiceException() {}

    /// <summary>
    ///     Initializes a new instance of the <see cref="ServiceException" /> class.
    /// </summary>
    /// <param name="serializationInfo">The serialization information.</param>
    /// <param name="streamingContext">Context for the streaming.</param>
    /// <remarks>Follows design guideline of providing protected serialization based constructor.</remarks>
    protected ServiceException(SerializationInfo serializationInfo, StreamingContext streamingContext)
        : base(serializationInfo, streamingContext) {}
}
