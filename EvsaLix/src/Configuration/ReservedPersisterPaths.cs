/*
 * Shared key names, SettingPath constants and state-name enums used for persisted state, plus a
 * helper that formats a frame number for grouping.
 */
using System.Globalization;
using EvsaLix.Profiling;

namespace EvsaLix.Configuration {
    public static class ReservedPersisterPaths {
        public const string Gain = nameof(Gain);
        public const string Filter = nameof(Filter);
        public const string ScanRate = nameof(ScanRate);
        public const string DataKeyName = "Data";
        public const string BuffersKeyName = "Buffers";
        public const string MetadataKeyName = "Metadata";
        /// <summary>
        /// FrameRoot and Frames hold the same single node, so both compare equal with the absolute
        /// path /frames.
        /// </summary>
        public static readonly SettingPath FrameRoot = SettingPath.Create("Frames");
        public static readonly SettingPath Frames = SettingPath.Root.Combine("Frames");
        public static readonly SettingPath Settings = SettingPath.Root.Combine("Settings");

        public const string BufferCapacity = nameof(BufferCapacity);

        public static string GetFrameGroupNumber(FrameNumber frameNumber)
        {
            // The number is zero-padded to at least six digits in invariant culture, so a Value of
            // 42 gives 000042; larger numbers keep all their digits.
            return frameNumber.Value.ToString("000000", CultureInfo.InvariantCulture);
        }

        public enum ApertureStateName {
            AutoEnabled,
            Left,
            Right
        }

        public enum FlowPrepStateName {
            ClearFrameBufferOnStart,
            ResetStatisticsOnStart
        }

        public enum LastDeviceInfo {
            SerialNumber,
            ModelNumber
        }

        public enum ScanGeneratorStateName {
            Configuration,
            BeamDefinitions
        }
    }
}
