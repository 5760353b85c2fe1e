/*
 * Defines the JSON shape of the branding data and reads or writes it with Newtonsoft.Json.
 * SerializableApplicationInfo is the root and holds one nested object per section (company, data
 * and setup files, user guides and graphics) plus plain strings for names and directories.
 * Properties marked Required.Always must be present and non-null, or deserialization throws; the
 * others may be omitted and then stay null. Each class compares by value through IEquatable, and
 * the root delegates to the nested classes' Equals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace EvsaLix.Application
{
    public class SerializableCompanyInfo : IEquatable<SerializableCompanyInfo>
    {
        public string HelpUrl { get; set; }

        public string Url { get; set; }

        /// <summary>
        /// DisplayName is the only required company field. URLs left out become null and later
        /// produce null Uris.
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public string DisplayName { get; set; }

        public bool Equals(SerializableCompanyInfo other)
        {
            return other != null
                && HelpUrl == other.HelpUrl
                && Url == other.Url
                && DisplayName == other.DisplayName;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SerializableCompanyInfo);
        }
    }

    public class SerializableFileInfo : IEquatable<SerializableFileInfo>
    {
        [JsonProperty(Required = Required.Always)]
        public string DisplayName { get; set; }

        [JsonProperty(Required = Required.Always)]
        public string DefaultDirectory { get; set; }

        /// <summary>
        /// Extensions is required, so it is never null after deserialization, though the list may
        /// be empty.
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public IList<string> Extensions { get; set; }

        /// <summary>
        /// Extensions are compared in order, so the same extensions listed in a different order are
        /// unequal.
        /// </summary>
        public bool Equals(SerializableFileInfo other)
        {
            return other != null
                && DisplayName == other.DisplayName
                && DefaultDirectory == other.DefaultDirectory
                && Extensions.SequenceEqual(other.Extensions);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SerializableFileInfo);
        }
    }

    /// <summary>
    /// Every source is optional. An omitted or empty source becomes a null Uri when the branded
    /// info is built.
    /// </summary>
    public class SerializableGraphicsInfo : IEquatable<SerializableGraphicsInfo>
    {
        public string IconSource { get; set; }

        public string LogoSource { get; set; }

        public string SplashSource { get; set; }

        public string MenuIconSource { get; set; }

        public bool Equals(SerializableGraphicsInfo other)
        {
            return other != null
                && IconSource == other.IconSource
                && LogoSource == other.LogoSource
                && SplashSource == other.SplashSource
                && MenuIconSource == other.MenuIconSource;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SerializableGraphicsInfo);
        }
    }

    public class SerializableUserGuideInfo : IEquatable<SerializableUserGuideInfo>
    {
        /// <summary>
        /// Only the English guide is required, so a deserialized branding file always supplies at
        /// least that source.
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public string EnglishUserGuideSource { get; set; }

        public string JapaneseUserGuideSource { get; set; }

        public string ChineseUserGuideSource { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as SerializableUserGuideInfo);
        }

        public bool Equals(SerializableUserGuideInfo other)
        {
            return other != null
                && EnglishUserGuideSource == other.EnglishUserGuideSource
                && JapaneseUserGuideSource == other.JapaneseUserGuideSource
                && ChineseUserGuideSource == other.ChineseUserGuideSource;
        }
    }

    public class SerializableApplicationInfo : IEquatable<SerializableApplicationInfo>
    {
        public SerializableCompanyInfo CompanyInfo { get; set; }

        public string DisplayName { get; set; }

        public string Prefix { get; set; }

        public SerializableFileInfo DataFileInfo { get; set; }

        public SerializableFileInfo SetupFileInfo { get; set; }

        public SerializableUserGuideInfo UserGuideInfo { get; set; }

        public string SettingsDirectory { get; set; }

        public string ApplicationDataDirectory { get; set; }

        public string DocumentsDirectory { get; set; }

        public SerializableGraphicsInfo GraphicsInfo { get; set; }

        /// <summary>
        /// EqualityComparer.Default treats two null sections as equal and a null section against a
        /// non-null one as unequal, before it calls the nested Equals.
        /// </summary>
        public bool Equals(SerializableApplicationInfo other)
        {
            return other != null
                && EqualityComparer<SerializableCompanyInfo>.Default.Equals(CompanyInfo, other.CompanyInfo)
                && DisplayName == other.DisplayName
                && Prefix == other.Prefix
                && EqualityComparer<SerializableFileInfo>.Default.Equals(DataFileInfo, other.DataFileInfo)
                && EqualityComparer<SerializableFileInfo>.Default.Equals(SetupFileInfo, other.SetupFileInfo)
                && EqualityComparer<SerializableUserGuideInfo>.Default.Equals(UserGuideInfo, other.UserGuideInfo)
                && SettingsDirectory == other.SettingsDirectory
                && ApplicationDataDirectory == other.ApplicationDataDirectory
                && DocumentsDirectory == other.DocumentsDirectory
                && EqualityComparer<SerializableGraphicsInfo>.Default.Equals(GraphicsInfo, other.GraphicsInfo);
        }

        public static SerializableApplicationInfo Deserialize(string file)
        {
            // FileMode.Open throws when the file does not exist, and FileShare.Read lets other
            // readers open the file at the same time.
            using(var fileStream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            using(var source = new StreamReader(fileStream))
            {
                // The whole file is read into one string and parsed in a single call.
                // VersionConverter and StringEnumConverter handle Version and enum values written
                // as strings.
                return JsonConvert.DeserializeObject<SerializableApplicationInfo>(source.ReadToEnd(), new VersionConverter(), new StringEnumConverter());
            }
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SerializableApplicationInfo);
        }

        public void Serialize(string file)
        {
            // File.Create overwrites any existing file. The indented output uses the same
            // converters as Deserialize, so both directions share one representation.
            using(var fileStream = File.Create(file))
            using(var writer = new StreamWriter(fileStream))
            {
                writer.Write(JsonConvert.SerializeObject(this, Formatting.Indented, new VersionConverter(), new StringEnumConverter()));
            }
        }
    }
}
