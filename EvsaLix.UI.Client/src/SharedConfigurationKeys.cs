/*
 * Holds fixed string names used as configuration keys, each constant's value matching its
 * identifier so every caller shares one spelling.
 */
namespace EvsaLix.UI
{
    public static class SharedConfigurationKeys
    {
        public const string Capture = "Capture";
        public const string Logging = "Logging";

        public const string Mode = "Mode";
        public const string Time = "Time";
        public const string FrameCount = "FrameCount";
        public const string ResetOnCaptureEnable = "ResetOnCaptureEnable";
        public const string WarnOnOverwrite = "WarnOnOverwrite";
        public const string Statistics = "Statistics";
    }
}
