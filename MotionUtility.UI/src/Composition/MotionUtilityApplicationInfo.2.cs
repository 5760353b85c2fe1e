/*
 * Supplies the application's identity to the host: a fixed display name, the prefix "MU", version
 * 0.1 and an icon resource. Every other property has no initializer and no constructor sets it, so
 * each keeps its type's default value.
 */
using System;

using EvsaLix.Application;

namespace MotionUtility.Composition
{
    public sealed class MotionUtilityApplicationInfo : IApplicationInfo
    {
        public string DisplayName { get; } = "BeamSquared Motion Utility";
        public string Prefix { get; } = "MU";
        public ApplicationTypes ApplicationType { get; }
        public ApplicationVersionInfo VersionInfo { get; } = new ApplicationVersionInfo(new Version(0, 1), "", new Version(0, 1));
        public CompanyInfo CompanyInfo { get; }
        public string Copyright { get; }
        public ApplicationFileInfo DataFileInfo { get; }
        public ApplicationFileInfo SetupFileInfo { get; }
        public ApplicationUserGuideInfo UserGuideInfo { get; }
        public string ReadMeInfo { get; }
        public ApplicationDirectoryInfo DirectoryInfo { get; }
        public ApplicationGraphicsInfo GraphicsInfo
        {
            get
            {
                // A new ApplicationGraphicsInfo is built on each read. The WPF pack URI points at
                // an icon compiled into the MotionUtility.UI assembly, and the other three
                // arguments are left null.
                return new ApplicationGraphicsInfo(new Uri("pack://application:,,,/MotionUtility.UI;component/EvsaLix.ico"), null, null, null);
            }
        }
    }

}
