/*
 * Adds two JSON files from a directory to a configuration builder, with an optional prefix. For
 * example, prefix Foo gives Foo.appsettings.json and then Foo.appsettings.Production.json, and the
 * second file overrides keys from the first.
 */
using Microsoft.Extensions.Configuration;

namespace EvsaLix.Composition
{
    public static class ConfigurationBuilderExtensions
    {
        public static void LoadJsonSettings(this IConfigurationBuilder configHost, DirectoryPath settingsDirectory, string settingFilePrefix, bool optional, bool reloadChanges)
        {
            string configFile = string.IsNullOrWhiteSpace(settingFilePrefix) ? "appsettings" : $"{settingFilePrefix}.appsettings";
            configFile = configFile.Trim('.');
            configHost.AddJsonFile(settingsDirectory.CombineWithFilePath($"{configFile}.json"), optional, reloadChanges);
            configHost.AddJsonFile(settingsDirectory.CombineWithFilePath($"{configFile}.Production.json"), optional, reloadChanges);
        }
    }
}
