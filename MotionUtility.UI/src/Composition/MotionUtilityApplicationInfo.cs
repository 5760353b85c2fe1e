/*
 * Supplies fixed metadata to the host that Program registers through UseApplicationInfo: a display
 * name, the prefix "MU", a 0.1 version pair and an icon. The other members are never assigned, so
 * they read as null, or as the enum default for ApplicationType.
 */
using System;
using Application = EvsaLix.Application;

namespace MotionUtility.Composition
{
    public sealed class MotionUtilityApplicationInfo : Application.IApplicationInfo
    {
        public string DisplayName { get; } = "BeamSquared Motion Utility";

        public string Prefix { get; } = "MU";

        public Application.ApplicationTypes ApplicationType { get; }

        public Application.CompanyInfo CompanyInfo { get; }

        /// <summary>
        /// The version is built once and shared by every read, and the same 0.1 value is passed
        /// twice.
        /// </summary>
        public Application.ApplicationVersionInfo VersionInfo { get; } = new Application.ApplicationVersionInfo(
            new Version(0, 1),
            "",
            new Version(0, 1));
        public string Copyright { get; }

        public Application.ApplicationGraphicsInfo GraphicsInfo
        {
            get
            {
                // A new instance is built on every read, and only the icon pack URI is given; the
                // other three arguments are null.
                return new Application.ApplicationGraphicsInfo(new Uri("pack://application:,,,/MotionUtility.UI;component/EvsaLix.ico"), null, null, null);
            }
        }

        public Application.ApplicationFileInfo DataFileInfo { get; }

        public Application.ApplicationFileInfo SetupFileInfo { get; }

        public Application.ApplicationUserGuideInfo UserGuideInfo { get; }

        public string ReadMeInfo { get; }

        public Application.ApplicationDirectoryInfo DirectoryInfo { get; }
    }
}
