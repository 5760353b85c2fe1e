namespace EvsaLix.Configuration;

/// <summary>
/// Provides functionality for setup files, such as import/export and default settings.
/// </summary>
public interface ISetup
{
    /// <summary>
    /// Loads the specified settings from the setup file.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    /// <param name="options">Options controlling various load settings.</param>
    Task Load(FilePath filePath, SettingsLoadOptions options);

    /// <summary>
    /// Saves the specified settings to the setup file.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    /// <param name="options">The setting categories of the settings to save.</param>
    Task Save(FilePath filePath, SettingsSaveOptions options);
}
