namespace EvsaLix.Application;

/// <summary>
/// Gathers meta data about a specific Application.
/// </summary>
public interface IApplicationInfo
{
    /// <summary>
    /// Gets the type of the application.
    /// </summary>
    /// <value>
    /// The type of the application.
    /// </value>
    ApplicationTypes ApplicationType { get; }

    /// <summary>
    /// Gets the version information.
    /// </summary>
    /// <value>
    /// The version information.
    /// </value>
    ApplicationVersionInfo VersionInfo { get; }

    /// <summary>
    /// Gets the company information.
    /// </summary>
    /// <value>
    /// The company information.
    /// </value>
    CompanyInfo CompanyInfo { get; }

    /// <summary>
    /// Gets the copyright.
    /// </summary>
    /// <value>
    /// The copyright.
    /// </value>
    string? Copyright { get; }

    /// <summary>
    /// Gets the readme information.
    /// </summary>
    /// <value>
    /// The readme information.
    /// </value>
    string? ReadMeInfo { get; }

    /// <summary>
    /// Gets the data file information.
    /// </summary>
    /// <value>
    /// The data file information.
    /// </value>
    ApplicationFileInfo DataFileInfo { get; }

    /// <summary>
    /// Gets the setup file information.
    /// </summary>
    /// <value>
    /// The setup file information.
    /// </value>
    ApplicationFileInfo? SetupFileInfo { get; }

    /// <summary>
    /// Gets the user guide information.
    /// </summary>
    /// <value>
    /// The user guide information.
    /// </value>
    ApplicationUserGuideInfo? UserGuideInfo { get; }

    /// <summary>
    /// Gets the directory information.
    /// </summary>
    /// <value>
    /// The directory information.
    /// </value>
    ApplicationDirectoryInfo DirectoryInfo { get; }

    /// <summary>
    /// Gets the display name for the application.
    /// </summary>
    /// <value>
    /// The display name.
    /// </value>
    string DisplayName { get; }

    /// <summary>
    /// Gets the prefix.
    /// </summary>
    /// <value>
    /// The prefix.
    /// </value>
    string Prefix { get; }


    /// <summary>
    /// Gets the graphics information.
    /// </summary>
    /// <value>
    /// The graphics information.
    /// </value>
    ApplicationGraphicsInfo GraphicsInfo { get; }
}
