namespace EvsaLix.Configuration;

/// <summary>
/// Stores settings to a persisted file.
/// </summary>
public interface ISettingsWriter
{
    /// <summary>
    /// Persists the settings.
    /// </summary>
    /// <param name="settingPath">The setting path.</param>
    /// <param name="settings">The settings.</param>
    Task PersistSettings(SettingPath settingPath, IPersistentStateDictionary settings);
}
