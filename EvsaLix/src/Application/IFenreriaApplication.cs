namespace EvsaLix.Application;

/// <summary>
/// Marker interface for applications
/// Allows plugins to have a reference to an application.
/// </summary>
public interface IFenreriaApplication
{
    /// <summary>
    /// Gets the type of the application.
    /// </summary>
    /// <value>
    /// The type of the application.
    /// </value>
    ApplicationTypes ApplicationType { get; }

    /// <summary>
    /// Gets the version which is defined in Setup.cs.
    /// </summary>
    /// <value>
    /// The version.
    /// </value>
    Version ApplicationVersion { get; }
}
