using System.IO;

namespace System.IO;

/// <summary>
/// References to well-known Windows directories
/// </summary>
public static class WellKnownWindowsDirectories
{
    /// <summary>
    /// The temporary directory.
    /// </summary>
    public static readonly DirectoryPath Temp = new(Path.GetTempPath());

    /// <summary>
    /// The program data directory.
    /// </summary>
    public static readonly DirectoryPath ProgramData = new(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));

    /// <summary>
    /// The application data directory.
    /// </summary>
    public static readonly DirectoryPath AppData = new(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
}
