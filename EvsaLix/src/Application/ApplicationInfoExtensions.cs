using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace EvsaLix.Application {
    /// <summary>
    ///     This class provides extension methods for <see cref="IApplicationInfo" />.
    /// </summary>
    public static partial class ApplicationInfoExtensions {
        /// <summary>
        ///     A SemVer 2.0.0 regular expression.
        /// </summary>
        private static readonly Regex SemanticVersionRegex =
            new Regex(
                @"([\d\.]+)(-((\w+)(\.(\d+))?(\.(\d+))?))?(\+(.*))?",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        ///     A pre-release version regular expression.
        /// </summary>
        private static readonly Regex PreReleaseRegex =
            new Regex(@"((\w+)(\.(\d+))?(\.(\d+))?)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        ///     A SHA in build metadata (ignored by versioning) regular expression.
        /// </summary>
        private static readonly Regex ShaMetadataRegex =
            new Regex(@"sha\.[a-z0-9]+\.?", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        ///     Gets the default setup path.
        /// </summary>
        /// <param name="applicationInfo">The application information.</param>
        public static FilePath GetDefaultSetupPath(this IApplicationInfo applicationInfo)
        {
            // The setup file lives in the UserSettings directory and is named after the primary
            // setup extension, e.g. "xml" gives "settings.xml". Reading UserSettings creates that
            // directory if it is missing.
            return 
                ((DirectoryPath)applicationInfo.DirectoryInfo.UserSettings).CombineWithFilePath((FilePath)$"settings.{applicationInfo.SetupFileInfo.PrimaryExtension}");
        }

        /// <summary>
        ///     Gets the display version.
        /// </summary>
        /// <param name="applicationInfo">The application information.</param>
        /// <returns>The displayable version.</returns>
        public static string GetDisplayVersion(this IApplicationInfo applicationInfo)
        {
            // The patch number is shown only when it is positive: 2.1.0 displays as "2.1" and
            // 2.1.3 as "2.1.3". An undefined Build (-1) is also hidden.
            var version = applicationInfo.VersionInfo.Version.Build > 0
                              ? applicationInfo.GetMajorMinorPatchVersion()
                              : applicationInfo.GetMajorMinorVersion();

            var prereleaseVersion = applicationInfo.GetPrereleaseVersion();

            // A pre-release label is appended after a space, e.g. "2.1 beta 2".
            return string.IsNullOrEmpty(prereleaseVersion) ? version : $"{version} {prereleaseVersion}";
        }

        /// <summary>
        ///     Gets the full version.
        /// </summary>
        /// <param name="applicationInfo">The application information.</param>
        /// <returns>The full version.</returns>
        public static string GetFullVersion(this IApplicationInfo applicationInfo)
        {
            return applicationInfo.VersionInfo.Version.Revision > 0
                       ? $"{applicationInfo.GetMajorMinorPatchVersion()}.{applicationInfo.VersionInfo.Version.Revision}"
                       : applicationInfo.GetMajorMinorPatchVersion();
        }

        /// <summary>
        ///     Gets the major minor patch version.
        /// </summary>
        /// <param name="applicationInfo">The application information.</param>
        /// <returns>The major minor patch version.</returns>
        public static string GetMajorMinorPatchVersion(this IApplicationInfo applicationInfo)
        {
            return applicationInfo.VersionInfo.Version.Major + "." + applicationInfo.VersionInfo.Version.Minor
                                                              + "." + applicationInfo.VersionInfo.Version.Build;
        }

        /// <summary>
        ///     Gets the major minor version.
        /// </summary>
        /// <param name="applicationInfo">The application information.</param>
        /// <returns>The major minor version.</returns>
        public static string GetMajorMinorVersion(this IApplicationInfo applicationInfo)
        {
            return applicationInfo.VersionInfo.Version.Major + "." + applicationInfo.VersionInfo.Version.Minor;
        }

        /// <summary>
        ///     Gets the build metadata.
        /// </summary>
        /// <param name="applicationInfo">The application information.</param>
        /// <returns>The build metadata for the application.</returns>
        public static string GetMetadata(this IApplicationInfo applicationInfo)
        {
            // Group 10 captures everything after the first '+', e.g. "1.2.3-beta.2+sha.abc123.ci"
            // gives "sha.abc123.ci". Without '+' the result is empty.
            var match = SemanticVersionRegex.Match(applicationInfo.VersionInfo.InformationalVersion);
            var metadataBuilder = new StringBuilder();
            var metadata = match.Groups[10].Value;

            if (string.IsNullOrEmpty(metadata))
            {
                return metadataBuilder.ToString();
            }

            // Strip the SHA out of the metadata since it confuses the display version
            metadata = ShaMetadataRegex.Replace(metadata, string.Empty).Trim('.');

            // "sha.abc123.ci" becomes "ci" and is returned as "+ci". Metadata made only of a SHA
            // returns an empty string.
            if (!string.IsNullOrEmpty(metadata))
            {
                metadataBuilder.Append($"+{metadata}");
            }

            return metadataBuilder.ToString();
        }

        /// <summary>
        ///     Gets the prerelease version.
        /// </summary>
        /// <param name="applicationInfo">The application information.</param>
        /// <returns>The prerelease version, or an empty string if this is not a prerelease version.</returns>
        public static string GetPrereleaseVersion(this IApplicationInfo applicationInfo)
        {
            var match = SemanticVersionRegex.Match(applicationInfo.VersionInfo.InformationalVersion);
            // Group 3 is the pre-release label without its hyphen, e.g. "beta.2" from
            // "1.2.3-beta.2+ci".
            var prereleaseInfo = match.Groups[3]?.Value;

            if (string.IsNullOrEmpty(prereleaseInfo))
            {
                return string.Empty;
            }

            // For "beta.2", group 2 is "beta" and group 4 is "2".
            var prereleaseMatch = PreReleaseRegex.Match(prereleaseInfo);
            var prereleaseBuilder = new StringBuilder();

            // Is this a release candidate?
            var typeGroup = prereleaseMatch.Groups[2].Value;

            // A release candidate shows no pre-release suffix at all, so "2.1.0-rc.3" displays as
            // plain "2.1".
            if (typeGroup.CaseInsensitiveEquals("rc"))
            {
                return string.Empty;
            }

            var numberGroup = prereleaseMatch.Groups[4].Value;

            prereleaseBuilder.Append(typeGroup);

            // The number is kept only above 1: "beta.1" gives "beta" and "beta.2" gives "beta 2".
            // A missing or non-numeric number is dropped.
            if (int.TryParse(numberGroup, out var n) && n > 1)
            {
                prereleaseBuilder.Append($" {numberGroup}");
            }

            return prereleaseBuilder.ToString();
        }

        /// <summary>
        /// Determines whether [is supported file] [the specified application information].
        /// </summary>
        /// <param name="applicationInfo">The application information.</param>
        /// <param name="filePath">The file path.</param>
        /// <returns><c>true</c> if its a supported extension; otherwise <c>false</c>.</returns>
        public static bool IsSupportedFile(this IApplicationInfo applicationInfo, FilePath filePath)
        {
            // A file is supported if either the data-file check or the setup-file check accepts
            // it.
            return applicationInfo.IsSupportedDataFile(filePath) || applicationInfo.IsSupportedSetupFile(filePath);
        }
    }
}
