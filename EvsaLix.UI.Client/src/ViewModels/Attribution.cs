using System;
using System.Globalization;
using System.Resources;

namespace EvsaLix.UI.ViewModels
{
    public class Attribution
    {
        public Attribution(string name, Uri url, Uri licenseUrl, string copyright)
        {
            Name = name;
            Url = url;
            LicenseUrl = licenseUrl;
            Copyright = copyright;
        }

        public string Name { get; }

        public string Copyright { get; }

        public Uri LicenseUrl { get; }

        public Uri Url { get; }

        public static Attribution Build(ResourceManager resourceManager, string key)
        {
            // For key "Serilog", Build looks up "SerilogName", "SerilogUrl", "SerilogLicenseUrl"
            // and "SerilogCopyright", all for the current culture.
            var name = resourceManager.GetString(
                string.Format(CultureInfo.InvariantCulture, "{0}Name", key),
                CultureInfo.CurrentCulture);

            // The project URL is required. new Uri throws if the resource is missing or is not an
            // absolute URI.
            var url = new Uri(
                resourceManager.GetString(
                    string.Format(CultureInfo.InvariantCulture, "{0}Url", key),
                    CultureInfo.CurrentCulture));

            var tempLicense = resourceManager.GetString(
                string.Format(CultureInfo.InvariantCulture, "{0}LicenseUrl", key),
                CultureInfo.CurrentCulture);
            // LicenseUrl stays null when its resource is missing or empty, so anything that binds
            // to it must allow null.
            Uri licenseUrl = null;
            if (!string.IsNullOrEmpty(tempLicense))
            {
                licenseUrl = new Uri(tempLicense);
            }

            var copyright = resourceManager.GetString(
                string.Format(CultureInfo.InvariantCulture, "{0}Copyright", key),
                CultureInfo.CurrentCulture);

            return new Attribution(
                name,
                url,
                licenseUrl,
                copyright);
        }
    }
}
