/*
 * Central string keys and setting paths that name configuration and persisted-state entries, so
 * code that writes an entry and code that reads it share one spelling. Most keys are const, so
 * their values are copied into referencing assemblies at compile time, and changing one needs
 * those assemblies rebuilt before they see it. ReservedSettingPaths builds its paths from these
 * keys; PowerMeterViews, for example, is Views combined with "PowerMeter".
 */
namespace EvsaLix.Configuration
{
    public static class ReservedConfigurationKeys
    {
        public const string ALL = "All";
        public const string APPLICATION_NAME = "ApplicationName";
        public const string APPLICATION_VERSION = "ApplicationVersion";
        public const string DATA_SOURCE = "DataSource";
        /// <summary>
        /// Unlike its neighbours this is a static readonly field, so it cannot appear in attribute
        /// arguments or switch case labels, and referencing assemblies read its value at run time.
        /// </summary>
        public static readonly string DataSourceManager = "DATA_SOURCE_MANAGER";
        public const string DOCK_LAYOUT = "DockLayout";
        public const string ENABLED = "Enabled";
        public const string COLUMN_WIDTH = "ColumnWidth";
        public const string EXPANDED = "Expanded";
        /// <summary>
        /// A SettingPath object rather than a string, created once when the class is first
        /// initialized.
        /// </summary>
        public static readonly SettingPath FileOperationPath = SettingPath.Create("fileOperations");
        public const string RESULT_ENGINE = "ResultEngine";
        public const string RESULT_TRANSLATOR = "ResultTranslator";
        public const string RESULTS = "Results";
        public const string RESULTS_PARTITION_NAME = "Partition";
        public const string RIBBON = "Ribbon";
        public const string SETUP = "Setup";
        public const string STATE_VERSION = "StateVersion";
        public const string VISIBLE = "Visible";
        public const string WINDOW_POSITION = "WindowPosition";
        public const string DATA = "Data";
        public const string RESET_ON_CAPTURE = "ResetOnCapture";
        public const string STATISTICS = "Statistics";
        public const string CHARTS = "Charts";
        public const string WORKSPACE = "Workspace";
        public const string VIEWS = "Views";
        public const string POWER_METER = "PowerMeter";
        public const string DIAGNOSTICS = "Diagnostics";
    }

    /// <summary>
    /// Reserved configuration setting path names used by interfaces while processing configuration settings.
    /// </summary>
    public static class ReservedSettingPaths
    {
        /// <summary>
        /// Specifies root setting path for views
        /// </summary>
        public static readonly SettingPath Views = SettingPath.Create(ReservedConfigurationKeys.VIEWS);

        /// <summary>
        /// Specifies root setting path for power meter views
        /// </summary>
        public static readonly SettingPath PowerMeterViews = Views.Combine(ReservedConfigurationKeys.POWER_METER);

        /// <summary>
        /// Specifies file information saved with a file.
        /// </summary>
        public static readonly SettingPath FileInfo = SettingPath.Create(nameof(FileInfo));
    }
}
