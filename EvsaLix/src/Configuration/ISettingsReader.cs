namespace EvsaLix.Configuration;

/// <summary>
/// Reads settings from a persisted file.
/// </summary>
/// <refactoring>1/1/2018 moved from Profiling.ISettingsReader</refactoring>
public interface ISettingsReader
{
    /// <summary>
    /// Reads the state.
    /// </summary>
    /// <param name="settingPath">The setting path.</param>
    /// <returns></returns>
    Task<IPersistentStateDictionary> ReadState(SettingPath settingPath);
}
