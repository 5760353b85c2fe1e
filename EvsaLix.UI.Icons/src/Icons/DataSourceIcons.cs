/*
 * Supplies a static catalogue of icon descriptors as public read-only fields, each initialized
 * once with its own name as the identifier and that name plus "IconStyle" as the key. Several
 * names appear in state groups, such as available, connected and unavailable, or active and
 * inactive, but each state is a separate field. The class contains no logic for choosing among
 * those states.
 */
using System.Windows;

namespace EvsaLix.UI.Icons
{
    public static class DataSourceIcons
    {
        /// <summary>
        /// Worked example: "BeamMaker" is paired with "BeamMakerIconStyle". Every field in this
        /// class follows this rule without exception.
        /// </summary>
        public static readonly IconDescriptor BeamMaker = new IconDescriptor("BeamMaker", "BeamMakerIconStyle");
        /// <summary>
        /// These three fields share a prefix and differ only in their suffix, giving three keys
        /// such as "BeamPeekConnectedIconStyle". Nothing in this class picks among them.
        /// </summary>
        public static readonly IconDescriptor BeamPeekAvailable = new IconDescriptor("BeamPeekAvailable", "BeamPeekAvailableIconStyle");
        public static readonly IconDescriptor BeamPeekConnected = new IconDescriptor("BeamPeekConnected", "BeamPeekConnectedIconStyle");
        public static readonly IconDescriptor BeamPeekUnavailable = new IconDescriptor("BeamPeekUnavailable", "BeamPeekUnavailableIconStyle");
        public static readonly IconDescriptor BeamWatch = new IconDescriptor("BeamWatch", "BeamWatchIconStyle");
        public static readonly IconDescriptor BeamWatchSlm = new IconDescriptor("BeamWatchSlm", "BeamWatchSlmIconStyle");
        public static readonly IconDescriptor BeamWatchPlus = new IconDescriptor("BeamWatchPlus", "BeamWatchPlusIconStyle");
        public static readonly IconDescriptor BlackLevel = new IconDescriptor("BlackLevel", "BlackLevelIconStyle");
        public static readonly IconDescriptor Camera = new IconDescriptor("Camera", "CameraIconStyle");
        public static readonly IconDescriptor Exposure = new IconDescriptor("Exposure", "ExposureIconStyle");
        /// <summary>
        /// Exposure and ExposureAuto are two separate descriptors, and the same holds for Gain and
        /// GainAuto below. The automatic form has its own key rather than being a flag on the plain
        /// one.
        /// </summary>
        public static readonly IconDescriptor ExposureAuto = new IconDescriptor("ExposureAuto", "ExposureAutoIconStyle");
        public static readonly IconDescriptor Gain = new IconDescriptor("Gain", "GainIconStyle");
        public static readonly IconDescriptor GainAuto = new IconDescriptor("GainAuto", "GainAutoIconStyle");
        public static readonly IconDescriptor Juno = new IconDescriptor("Juno", "JunoIconStyle");
        public static readonly IconDescriptor Laser = new IconDescriptor("Laser", "LaserIconStyle");
        public static readonly IconDescriptor LaserSplatter = new IconDescriptor("LaserSplatter", "LaserSplatterIconStyle");
        public static readonly IconDescriptor LaserToCamera = new IconDescriptor("LaserToCamera", "LaserToCameraIconStyle");
        /// <summary>
        /// This entry differs from LaserToCamera only by the Blocked suffix. It produces
        /// "LaserToCameraBlockedIconStyle" as a separate key.
        /// </summary>
        public static readonly IconDescriptor LaserToCameraBlocked = new IconDescriptor("LaserToCameraBlocked", "LaserToCameraBlockedIconStyle");
        public static readonly IconDescriptor License = new IconDescriptor("License", "LicenseIconStyle");
        /// <summary>
        /// The active and inactive entries are distinct fields alongside the plain License entry,
        /// three descriptors in all.
        /// </summary>
        public static readonly IconDescriptor LicenseActive = new IconDescriptor("LicenseActive", "LicenseActiveIconStyle");
        public static readonly IconDescriptor LicenseInactive = new IconDescriptor("LicenseInactive", "LicenseInactiveIconStyle");
        public static readonly IconDescriptor NanoScan = new IconDescriptor("NanoScan", "NanoScanIconStyle");
        public static readonly IconDescriptor Pd300 = new IconDescriptor("Pd300", "Pd300IconStyle");
        public static readonly IconDescriptor Pulse = new IconDescriptor("Pulse", "PulseIconStyle");
        public static readonly IconDescriptor PulseChopped = new IconDescriptor("PulseChopped", "PulseChoppedIconStyle");
        public static readonly IconDescriptor PyrocamChopper = new IconDescriptor("PyrocamChopper", "PyrocamChopperIconStyle");
        /// <summary>
        /// The mixed casing "Iiihr" is copied exactly into both strings, giving
        /// "PyrocamIiihrIconStyle".
        /// </summary>
        public static readonly IconDescriptor PyrocamIiihr = new IconDescriptor("PyrocamIiihr", "PyrocamIiihrIconStyle");
        public static readonly IconDescriptor PyrocamIv = new IconDescriptor("PyrocamIv", "PyrocamIvIconStyle");
        public static readonly IconDescriptor Sp300 = new IconDescriptor("Sp300", "Sp300IconStyle");
        public static readonly IconDescriptor Sp927 = new IconDescriptor("Sp927", "Sp927IconStyle");
        public static readonly IconDescriptor Starbright = new IconDescriptor("Starbright", "StarbrightIconStyle");
        public static readonly IconDescriptor ProMode = new IconDescriptor("ProMode", "ProModeIconStyle");
        /// <summary>
        /// HighGamma and LowGamma are independent descriptors with keys "HighGammaIconStyle" and
        /// "LowGammaIconStyle". They are the last initializers to run in this class.
        /// </summary>
        public static readonly IconDescriptor HighGamma = new IconDescriptor("HighGamma", "HighGammaIconStyle");
        public static readonly IconDescriptor LowGamma = new IconDescriptor("LowGamma", "LowGammaIconStyle");
    }
}
