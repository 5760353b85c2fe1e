namespace EvsaLix.Configuration;

/// <summary>
/// Controls the client application settings.
/// </summary>
public interface IAppSettings
{
    /// <summary>
    /// Gets a value indicating whether this instance has changes.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance has changes; otherwise, <c>false</c>.
    /// </value>
    /// <remarks>
    /// The app has made changes that have not been persisted to the disk.
    /// </remarks>
    bool HasChanges { get; }

    /// <summary>
    /// Gets the changes pending persistence.
    /// </summary>
    /// <value>
    /// The changes.
    /// </value>
    IReadOnlyList<SettingChange> Changes { get; }

    /// <summary>
    /// Observable that produces an event everytime any setting is changed.
    /// </summary>
    /// <value>
    /// The setting changed.
    /// </value>
    IObservable<SettingChange> SettingChanged { get; }

    /// <summary>
    /// Observable that produces an event signalling that persistence of the app settings is beginning or ending.
    /// </summary>
    /// <value>
    /// The persisting.
    /// </value>
    IObservable<bool> Persisting { get; }

    /// <summary>
    /// Immediately refreshes the settings from disk, overwriting any unpersisted changes.
    /// </summary>
    void Refresh();

    /// <summary>
    /// Immediately persists the settings to disk.
    /// </summary>
    void Persist();

    /// <summary>
    /// Gets the value for the specified key and category.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="settingPath">The setting path.</param>
    /// <param name="key">The key.</param>
    /// <returns></returns>
    T GetValue<T>(SettingPath settingPath, string key);

    /// <summary>
    /// Attempts to get the setting for specified key and Category. Does not throw.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="settingPath">The setting path.</param>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    /// <returns><c>true</c> if setting was able to be retrieved; false otherwise.</returns>
    bool TryGetValue<T>(SettingPath settingPath, string key, out T value);

    /// <summary>
    /// Sets the value for the specified key and setting path.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="settingPath">The setting path.</param>
    /// <param name="key">The key.</param>
    /// <param name="setting">The setting.</param>
    void SetValue<T>(SettingPath settingPath, string key, T setting);

    /// <summary>
    /// Determines whether setting exists for provided key and category.
    /// </summary>
    /// <param name="settingPath">The setting path.</param>
    /// <param name="key">The key.</param>
    /// <returns>
    ///   <c>true</c> if [has setting] [the specified key]; otherwise, <c>false</c>.
    /// </returns>
    bool HasSetting(SettingPath settingPath, string key);

    /// <summary>
    /// Removes the specified setting.
    /// </summary>
    /// <param name="settingPath">The setting path.</param>
    /// <param name="key">The key.</param>
    bool Remove(SettingPath settingPath, string key);
}
