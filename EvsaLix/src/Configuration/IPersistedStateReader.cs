namespace EvsaLix.Configuration;

/// <summary>
/// Reads persisted data from a persistence store.
/// </summary>
public interface IPersistedStateReader
{
    /// <summary>
    /// Reads the state.
    /// </summary>
    /// <param name="settingPath">The category.</param>
    /// <returns></returns>
    Task<IPersistentStateDictionary> ReadState(SettingPath settingPath);

    /// <summary>
    /// Gets the keys.
    /// </summary>
    /// <param name="settingPath">The setting path.</param>
    /// <returns>Returns an enumerable of string keys or empty if none are found.</returns>
    Task<IReadOnlyList<string>> GetKeys(SettingPath settingPath);

    /// <summary>
    /// Gets the key count.
    /// </summary>
    /// <param name="settingPath">The setting path.</param>
    /// <returns>Returns the number of keys or 0 if none are found.</returns>
    Task<int> GetKeyCount(SettingPath settingPath);

    /// <summary>
    /// Reads a single value.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="settingPath">The path.</param>
    /// <param name="key">The key.</param>
    /// <returns></returns>
    Task<T> ReadStateValue<T>(SettingPath settingPath, string key);
}
