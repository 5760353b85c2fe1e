using System;
using System.Linq;
using System.Runtime.Serialization;

namespace EvsaLix.Configuration.HDF5;

/// <summary>
/// Represents an exception from the HDF5 runtime.
/// </summary>
[Serializable]
public class HDF5Exception : Exception
{
    /// <summary>
    /// Initializes a new instance of <see cref="HDF5Exception"/>.
    /// </summary>
    /// <param name="error">
    /// The HDF5 error that occasioned this Exception.
    /// </param>
    public HDF5Exception(HDF5Error error)
    {
        // No message is set here, so the base default message applies.
        Error = error;
    }

    /// <summary>
    /// Initializes a new instance of <see cref="HDF5Exception"/>.
    /// </summary>
    /// <param name="error">
    /// The HDF5 error that occasioned this Exception.
    /// </param>
    /// <param name="message">
    /// A message describing the error.
    /// </param>
    public HDF5Exception(HDF5Error error, string message) : base(message)
    {
        Error = error;
    }

    /// <summary>
    /// Initializes a new instance of <see cref="HDF5Exception"/>.
    /// </summary>
    /// <param name="error">
    /// The HDF5 error that occasioned this Exception.
    /// </param>
    /// <param name="message">
    /// A message describing the error.
    /// </param>
    /// <param name="innerException">
    /// If applicable, an inner exception that indicates the underlying cause of <paramref name="error"/>.
    /// </param>
    public HDF5Exception(HDF5Error error, string message, Exception? innerException) : base(message, innerException)
    {
        Error = error;
    }

    /// <inheritdoc />
    protected HDF5Exception(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    /// <inheritdoc />
    public HDF5Exception()
    {
    }

    /// <inheritdoc />
    public HDF5Exception(string message) : base(message)
    {
    }

    /// <inheritdoc />
    public HDF5Exception(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// Gets the <see cref="HDF5Error"/> associated with this exception.
    /// </summary>
    public HDF5Error? Error { get; }
}
