using System;
using System.IO;

namespace EvsaLix.Application {
    /// <summary>
    ///     This POCO structure contains the directory paths for various standardized locations that an
    ///     application must be aware of.
    /// </summary>
    [Serializable]
    public sealed class ApplicationDirectoryInfo {
        /// <summary>
        /// The lazy application data
        /// </summary>
        private readonly Lazy<string> _lazyApplicationData;

        /// <summary>
        /// The lazy logs
        /// </summary>
        private readonly Lazy<string> _lazyLogs;

        /// <summary>
        /// The lazy user settings
        /// </summary>
        private readonly Lazy<string> _lazyUserSettings;

        /// <summary>
        /// The lazy user documents
        /// </summary>
        private readonly Lazy<string> _lazyUserDocuments;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ApplicationDirectoryInfo" /> class.
        /// </summary>
        /// <param name="applicationData">The application data.</param>
        /// <param name="userSettings">The user settings.</param>
        /// <param name="userDocuments">The user documents.</param>
        /// <param name="logs">The logs.</param>
        public ApplicationDirectoryInfo(
            string applicationData,
            string userSettings,
            string userDocuments,
            string logs = null)
        {
            // Each directory is resolved on the first read of its property, so constructing this
            // object does not touch the disk. The directory is created at that moment, and the
            // path is cached for the life of the instance.
            this._lazyApplicationData = new Lazy<string>(() =>
                {
                    // A null or empty path yields an empty string, and no directory is created.
                    if (string.IsNullOrEmpty(applicationData))
                    {
                        return string.Empty;
                    }

                    if (!Directory.Exists(applicationData))
                    {
                        // CreateDirectory also creates any missing parent directories.
                        Directory.CreateDirectory(applicationData);
                    }

                    return applicationData;
                }
            );
            this._lazyUserSettings = new Lazy<string>(() =>
                {
                    if (string.IsNullOrEmpty(userSettings))
                    {
                        return string.Empty;
                    }

                    if (!Directory.Exists(userSettings))
                    {
                        Directory.CreateDirectory(userSettings);
                    }

                    return userSettings;
                }
            );
            this._lazyUserDocuments = new Lazy<string>(() =>
                {
                    if (string.IsNullOrEmpty(userDocuments))
                    {
                        return string.Empty;
                    }

                    if (!Directory.Exists(userDocuments))
                    {
                        Directory.CreateDirectory(userDocuments);
                    }

                    return userDocuments;
                }
            );
            this._lazyLogs = new Lazy<string>(() =>
            {
                // Without an explicit logs path, logs go under ApplicationData, e.g. "C:\App"
                // gives "C:\App\Logs". Reading ApplicationData here forces that lazy value, so the
                // application data directory is created too. When ApplicationData is empty,
                // Path.Combine returns the relative path "Logs", which resolves against the
                // current working directory.
                var logsDirectory = logs ?? Path.Combine(this.ApplicationData, "Logs");

                if (!Directory.Exists(logsDirectory))
                {
                    Directory.CreateDirectory(logsDirectory);
                }

                return logsDirectory;
            });
        }

        /// <summary>
        ///     Gets a path to all of the application's data for the current user.
        /// </summary>
        /// <value>The application's data different users directory path.</value>
        public string ApplicationData => this._lazyApplicationData.Value;

        /// <summary>
        ///     Gets a path to the user's settings for the current application.
        /// </summary>
        /// <value>The user settings directory path.</value>
        public string UserSettings => this._lazyUserSettings.Value;

        /// <summary>
        ///     Gets the user's documents for the current application.
        /// </summary>
        /// <value>The user documents directory path.</value>
        public string UserDocuments => this._lazyUserDocuments.Value;

        /// <summary>
        ///     Gets the logs directory path for the current application.
        /// </summary>
        public string Logs => this._lazyLogs.Value;
    }
}
