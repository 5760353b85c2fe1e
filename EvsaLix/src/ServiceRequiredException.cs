using System;
using System.Runtime.Serialization;

namespace EvsaLix;

/// <summary>
///     Defines a <see cref="Exception" /> type that may be used to signal that a service is required.
/// </summary>
[Serializable]
public class ServiceRequiredException : Exception
{
    /// <summary>
    /// The SerializationInfo entry name that carries DisplayMessage through serialization;
    /// GetObjectData and the deserializing constructor must use the same name.
    /// </summary>
    private const string DisplayMessageKey = "DisplayMessage";

    /// <summary>
    ///     Initializes a new instance of the <see cref="ServiceRequiredException" /> class.
    /// </summary>
    public ServiceRequiredException() {}

    /// <summary>
    ///     Initializes a new instance of the <see cref="ServiceRequiredException" /> class.
    /// </summary>
    /// <param name="message">The message.</param>
    public ServiceRequiredException(string message) : base(message) {}

    /// <summary>
    ///     Initializes a new instance of the <see cref="ServiceRequiredException" /> class.
    /// </summary>
    /// <param name="info">The object that holds the serialized object data.</param>
    /// <param name="context">The contextual information about the source or destination.</param>
    protected ServiceRequiredException(SerializationInfo info, StreamingContext context) : base(info, context) {
        // Scans the entries instead of calling GetString, so a payload without the key leaves
        // DisplayMessage null instead of throwing.
        var enumerator = info.GetEnumerator();
        while (enumerator.MoveNext()) {
            var current = enumerator.Current;
            if (current.Name == DisplayMessageKey) {
                // A value that is not a string also leaves DisplayMessage null.
                DisplayMessage = current.Value as string;
            }
        }
    }

    /// <summary>
    ///     Initializes a new instance of the <see cref="ServiceRequiredException" /> class.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="displayMessage">The display message.</param>
    public ServiceRequiredException(string message, string displayMessage) : base(message) {
        DisplayMessage = displayMessage;
    }

    /// <summary>
    ///     Initializes a new instance of the <see cref="ServiceRequiredException" /> class.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="innerException">The inner exception.</param>
    public ServiceRequiredException(string message, Exception innerException) : base(message, innerException) {}

    /// <summary>
    ///     Initializes a new instance of the <see cref="ServiceRequiredException" /> class.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="innerException">The inner exception.</param>
    /// <param name="displayMessage">The display message.</param>
    public ServiceRequiredException(string message, Exception innerException, string displayMessage) : base(message,
        innerException) {
        DisplayMessage = displayMessage;
    }

    /// <summary>
    ///     Gets a display message meant for user viewing.
    /// </summary>
    public string? DisplayMessage { get; }

    /// <summary>
    ///     When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with
    ///     information about the exception.
    /// </summary>
    /// <param name="info">
    ///     The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> that holds the serialized object
    ///     data about the exception being thrown.
    /// </param>
    /// <param name="context">
    ///     The <see cref="T:System.Runtime.Serialization.StreamingContext" /> that contains contextual
    ///     information about the source or destination.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">The <paramref name="info" /> parameter is a null reference (Nothing in Visual Basic). </exception>
    /// <PermissionSet>
    ///     <IPermission
    ///         class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"
    ///         version="1"
    ///         PathDiscovery="*AllFiles*" />
    ///     <IPermission
    ///         class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"
    ///         version="1"
    ///         Flags="SerializationFormatter" />
    /// </PermissionSet>
    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
        base.GetObjectData(info, context);

        // Called after the base call so the base entries are written first; a null DisplayMessage
        // is stored as null.
        info.AddValue(DisplayMessageKey, DisplayMessage);
    }
}
