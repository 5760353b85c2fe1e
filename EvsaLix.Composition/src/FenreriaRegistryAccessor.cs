using System;
using System.Globalization;
using System.Linq;
using EvsaLix.Configuration;
using Microsoft.Win32;

namespace EvsaLix.Composition
{
    /// <summary>
    /// Reads settings from the company key in HKEY_LOCAL_MACHINE; a setting path names the subkeys
    /// below it.
    /// </summary>
    public sealed class FenreriaRegistryAccessor : IFenreriaRegistryAccessor
    {
        private const string CompanyKeyPath = @"Software\Fenreria";

        public static SettingPath EvsaLixRegistryKeyPath { get; } = SettingPath.Create("EvsaLix");

        /// <summary>
        /// Gives the default when the key or the value is missing.
        /// </summary>
        public static T GetSetting<T>(SettingPath settingPath, string settingName, T defaultValue = default)
        {
            using RegistryKey key = Registry.LocalMachine.OpenSubKey(string.Join(@"\", new[] { CompanyKeyPath }.Concat(settingPath.Nodes)));

            object value = key?.GetValue(settingName);

            return value is null ? defaultValue : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        T IFenreriaRegistryAccessor.GetSetting<T>(SettingPath settingPath, string settingName, T defaultValue) =>
            GetSetting(settingPath, settingName, defaultValue);
    }
}
