namespace EvsaLix.Configuration
{
    using System;
    using System.Reactive.Linq;
    using EvsaLix.Extensions;

    /// <summary>
    /// Provides extensions to the <see cref="IAppSettings" /> type.
    /// </summary>
    public static class AppSettingsExtensions
    {
        /// <summary>
        /// Provides an observable of the value a setting managed by an <see cref="AppSettings" /> object.
        /// </summary>
        /// <param name="appSettings">The application settings.</param>
        /// <param name="path">The path.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        public static IObservable<T> ObserveSetting<T>(this IAppSettings appSettings, SettingPath path, string key, T defaultValue = default)
        {
            // The start value is read when ObserveSetting is called, not when someone subscribes.
            // After that, each change with an equal path and a case-insensitively equal key is
            // re-read through GetValue.
            return appSettings.SettingChanged
                .Where(s => s.Path == path && s.Key.CaseInsensitiveEquals(key))
                .Select(change => appSettings.GetValue<T>(change.Path, change.Key))
                .StartWith(appSettings.TryGetValue<T>(path, key, out T data) ? data : defaultValue);
        }
    }
}
