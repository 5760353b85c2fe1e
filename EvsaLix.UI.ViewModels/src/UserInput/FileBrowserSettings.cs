/*
 * Points a browser at the last directory used, or the default directory when none is stored, and
 * remembers the chosen file's directory for next time. The default comes from stored state or the
 * user's Personal folder, and it is created if missing. IDirectState holds both values.
 */
using System;
using System.IO;
using EvsaLix.Configuration;
using EvsaLix.Extensions;
using EvsaLix.UI.Configuration;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// <seealso cref="EvsaLix.UI.UserInput.IFileBrowserConfigurer"/>
    /// </summary>
    public class FileBrowserSettings : IFileBrowserConfigurer<IFileBrowser>
    {
        /// <summary>
        /// The last directory is stored under _settingPath, while the default is read without a
        /// setting path.
        /// </summary>
        private const string LAST_DIRECTORY_KEY = "lastDirectory";
        private const string DEFAULT_DIRECTORY_KEY = "defaultDirectory";

        private readonly SettingPath _settingPath;
        private readonly IDirectState _state;
        private readonly IFileSystem _fileSystem;

        public FileBrowserSettings(IDirectState state, IFileSystem fileSystem, SettingPath settingPath)
        {
            _state = state;
            _fileSystem = fileSystem;
            _settingPath = settingPath;
        }

        public virtual void Configure(IFileBrowser browser)
        {
            // Example: with nothing stored, the last directory falls back to the default, which
            // falls back to the Personal folder.
            browser.InitialDirectory = GetLastDirectory();
            var defaultDirectory = GetDefaultDirectory();
            try
            {
                // An empty default skips creation. An IOException while checking or creating the
                // directory is ignored, so the browser still gets configured.
                if (!string.IsNullOrEmpty(defaultDirectory) && !_fileSystem.Directory.Exists(defaultDirectory))
                {
                    _fileSystem.Directory.CreateDirectory(defaultDirectory);
                }
            }
            catch (IOException)
            {
                // eat the exception
            }
            browser.DefaultDirectory = GetDefaultDirectory();
        }

        public virtual void RememberConfiguration(IFileBrowser browser)
        {
            // Path.GetDirectoryName of C:\data\a.csv gives C:\data, which GetLastDirectory returns
            // on the next Configure.
            _state.SetValue(_settingPath, LAST_DIRECTORY_KEY, Path.GetDirectoryName(browser.FileName));
        }

        public string GetDefaultDirectory()
        {
            return _state.GetValue(DEFAULT_DIRECTORY_KEY, Environment.GetFolderPath(Environment.SpecialFolder.Personal));
        }

        public string GetLastDirectory()
        {
            return _state.GetValue(_settingPath, LAST_DIRECTORY_KEY, GetDefaultDirectory());
        }
    }
}
