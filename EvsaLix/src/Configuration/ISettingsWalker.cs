namespace EvsaLix.Configuration;

/// <summary>
/// Loads/Saves profiling settings/calc settings to files.
/// </summary>
public interface ISettingsWalker
{
    /// <summary>
    /// Stores the settings.
    /// </summary>
    /// <param name="settingsWriter">The settings writer.</param>
    /// <param name="options">Options / choices controlling the saving operation.</param>
    Task PersistSettings(ISettingsWriter settingsWriter, SettingsSaveOptions options);

    /// <summary>
    /// Loads the settings.
    /// </summary>
    /// <param name="settingsReader">The settings reader.</param>
    /// <param name="options">Options / choices that control how the load occurs.</param>
    Task LoadSettings(ISettingsReader settingsReader, SettingsLoadOptions options);
}
