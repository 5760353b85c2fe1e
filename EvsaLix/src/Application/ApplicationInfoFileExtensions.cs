namespace EvsaLix.Application
{
    public static partial class ApplicationInfoExtensions
    {
        /// <summary>
        /// Whether the file has one of the application's data file extensions (case ignored).
        /// </summary>
        public static bool IsSupportedDataFile(this IApplicationInfo applicationInfo, FilePath filePath) =>
            HasExtension(applicationInfo.DataFileInfo, filePath);

        /// <summary>
        /// Whether the file has one of the application's setup file extensions (case ignored);
        /// false when the application has no setup files.
        /// </summary>
        public static bool IsSupportedSetupFile(this IApplicationInfo applicationInfo, FilePath filePath) =>
            HasExtension(applicationInfo.SetupFileInfo, filePath);

        private static bool HasExtension(ApplicationFileInfo? fileInfo, FilePath filePath) =>
            fileInfo != null && fileInfo.Extensions.Contains(filePath.Extension.TrimStart('.'), StringComparer.OrdinalIgnoreCase);
    }
}
