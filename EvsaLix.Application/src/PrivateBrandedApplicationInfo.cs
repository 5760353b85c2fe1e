/*
 * Builds branded application metadata from a JSON file, Branding/branding.json next to the derived
 * type's assembly, instead of from assembly attributes. The file is read once, on first access to
 * any property that needs it. Each Build override then maps one section of the file into the
 * runtime info types. String values can hold ${name} tokens, which Expand replaces with the
 * running directory or well-known user and machine folders before paths and Uris are created.
 * Derived classes supply only the file version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace EvsaLix.Application
{
    public abstract class PrivateBrandedApplicationInfo : ApplicationInfoBase
    {
        private readonly Lazy<SerializableApplicationInfo> _serializedInfo;

        protected SerializableApplicationInfo SerializedInfo
        {
            get { return _serializedInfo.Value; }
        }

        private Dictionary<string, Lazy<string>> _variableReplacements;

        protected PrivateBrandedApplicationInfo()
        {
            // The replacement table is filled before the Lazy is set up, so Expand has its table
            // no matter which property is read first.
            ConfigureVariableReplacements();
            _serializedInfo = new Lazy<SerializableApplicationInfo>(() =>
                                                                          {
                                                                              var serialFile = Path.Combine(GetType().Assembly.GetRunningDirectory(), "Branding", "branding.json");

                                                                              return SerializableApplicationInfo.Deserialize(serialFile);
                                                                          });
        }

        /// <summary>
        /// Supplies the third version passed to ApplicationVersionInfo, next to the assembly and
        /// informational versions read by the base class.
        /// </summary>
        protected abstract Version GetFileVersion();

        public override string DisplayName
        {
            get { return SerializedInfo.DisplayName; }
        }

        public override string Prefix
        {
            get { return SerializedInfo.Prefix; }
        }

        protected override CompanyInfo BuildCompanyInfo()
        {
            // A null or empty URL yields a null Uri. Otherwise the expanded text must be an
            // absolute URI, or the Uri constructor throws UriFormatException.
            var companyUrl = string.IsNullOrEmpty(SerializedInfo.CompanyInfo.Url) ? null : new Uri(Expand(SerializedInfo.CompanyInfo.Url));
            var companyHelp = string.IsNullOrEmpty(SerializedInfo.CompanyInfo.HelpUrl) ? null : new Uri(Expand(SerializedInfo.CompanyInfo.HelpUrl));

            return new CompanyInfo(SerializedInfo.CompanyInfo.DisplayName, companyUrl, companyHelp);
        }

        protected override ApplicationFileInfo BuildDataFileInfo()
        {
            return new ApplicationFileInfo(SerializedInfo.DataFileInfo.DisplayName, Expand(SerializedInfo.DataFileInfo.DefaultDirectory),
                                           SerializedInfo.DataFileInfo.Extensions.ToArray());
        }

        protected override ApplicationDirectoryInfo BuildDirectoryInfo()
        {
            // Expand turns a null directory into an empty string instead of throwing.
            return new ApplicationDirectoryInfo(Expand(SerializedInfo.ApplicationDataDirectory), Expand(SerializedInfo.SettingsDirectory),
                                                Expand(SerializedInfo.DocumentsDirectory));
        }

        protected override ApplicationGraphicsInfo BuildGraphicsInfo()
        {
            var icon = string.IsNullOrEmpty(SerializedInfo.GraphicsInfo.IconSource) ? null : new Uri(Expand(SerializedInfo.GraphicsInfo.IconSource));
            var splash = string.IsNullOrEmpty(SerializedInfo.GraphicsInfo.SplashSource) ? null : new Uri(Expand(SerializedInfo.GraphicsInfo.SplashSource));
            var logo = string.IsNullOrEmpty(SerializedInfo.GraphicsInfo.LogoSource) ? null : new Uri(Expand(SerializedInfo.GraphicsInfo.LogoSource));
            var menuIcon = string.IsNullOrEmpty(SerializedInfo.GraphicsInfo.MenuIconSource) ? null : new Uri(Expand(SerializedInfo.GraphicsInfo.MenuIconSource));

            return new ApplicationGraphicsInfo(icon, logo, splash, menuIcon);
        }

        protected override ApplicationFileInfo BuildSetupFileInfo()
        {
            return new ApplicationFileInfo(SerializedInfo.SetupFileInfo.DisplayName, Expand(SerializedInfo.SetupFileInfo.DefaultDirectory),
                                           SerializedInfo.SetupFileInfo.Extensions.ToArray());
        }

        protected override ApplicationVersionInfo BuildVersionInfo(Version applicationVersion, string informationalVersion)
        {
            return new ApplicationVersionInfo(applicationVersion, informationalVersion, GetFileVersion());
        }

        protected override ApplicationUserGuideInfo BuildUserGuideInfo()
        {
            // Expand runs twice, so a ${name} token produced by the first pass is replaced as
            // well.
            var japaneseSource = string.IsNullOrEmpty(SerializedInfo.UserGuideInfo.JapaneseUserGuideSource) ? null : new Uri(Expand(Expand(SerializedInfo.UserGuideInfo.JapaneseUserGuideSource)));
            var chineseSource = string.IsNullOrEmpty(SerializedInfo.UserGuideInfo.ChineseUserGuideSource) ? null : new Uri(Expand(Expand(SerializedInfo.UserGuideInfo.ChineseUserGuideSource)));
            var englishSource = string.IsNullOrEmpty(SerializedInfo.UserGuideInfo.EnglishUserGuideSource) ? null : new Uri(Expand(Expand(SerializedInfo.UserGuideInfo.EnglishUserGuideSource)));

            return new ApplicationUserGuideInfo(englishSource, japaneseSource, chineseSource);
        }

        private void ConfigureVariableReplacements()
        {
            // runningDir uses the assembly of this class, not the derived type's assembly that
            // locates branding.json, so the two directories differ when the types live in
            // different assemblies. Personal, ApplicationData and CommonApplicationData give the
            // per-user documents folder, the per-user roaming settings folder and the machine-wide
            // data folder.
            _variableReplacements = new Dictionary<string, Lazy<string>>
            {
                {"runningDir", new Lazy<string>(() => typeof (PrivateBrandedApplicationInfo).Assembly.GetRunningDirectory())},
                {"documents", new Lazy<string>(() => Environment.GetFolderPath(Environment.SpecialFolder.Personal))},
                {"userSettings", new Lazy<string>(() => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData))},
                {"appData", new Lazy<string>(() => Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData))}
            };
        }

        protected string Expand(string stringWithVariables)
        {
            // Each entry is applied in turn, and every Lazy value is forced on the first call even
            // when its token is absent. For example, "${documents}\Reports" becomes the Personal
            // folder path followed by \Reports.
            return stringWithVariables == null
                ? string.Empty
                : _variableReplacements.Aggregate(stringWithVariables, (s, pair) => s.CaseInsensitiveReplace("${" + pair.Key + "}", pair.Value.Value));
        }
    }
}
