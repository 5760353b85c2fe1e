using EvsaLix.Configuration;

namespace EvsaLix;

/// <summary>
/// Reads settings from the registry.
/// </summary>
public interface IFenreriaRegistryAccessor
{
    /// <summary>
    /// Gets the setting.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="settingPath">The setting path.</param>
    /// <param name="settingName">Name of the setting.</param>
    /// <param name="defaultValue">The default value.</param>
    /// <returns></returns>
    T GetSetting<T>(SettingPath settingPath, string settingName, T defaultValue = default!);
}
