using System;
using EvsaLix.Configuration;
using EvsaLix.UI.Configuration;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// This class provides a very specific configuration configurer - which
    /// is to rely on the file system state for being the arbiter of truth about
    /// that last file that was selected in the file browser. This then configures that
    /// file and the directory as the most recently used.
    /// </summary>
    public class LastUsedFileBrowserSettings : FileBrowserSettings
    {
        private const String LAST_FILE_KEY = "lastFile";
        private readonly SettingPath _settingPath;
        private readonly IDirectState _state;

        /// <summary>
        /// Initializes a new instance of the LastUsedFileBrowserSettings class.
        /// </summary>
        /// <param name="state">The state this configuration takes place against.</param>
        /// <param name="fileSystem">The file system used for accessing the information about files.</param>
        /// <param name="settingPath">The path to the setting base this configuration is against.</param>
        public LastUsedFileBrowserSettings(IDirectState state, IFileSystem fileSystem, SettingPath settingPath)
            : base(state, fileSystem, settingPath)
        {
            // The state and path are kept here as well to read and write the last file name
            // alongside the base settings.
            _state = state;
            _settingPath = settingPath;
        }

        /// <inheritdoc />
        public override void Configure(IFileBrowser browser)
        {
            base.Configure(browser);

            // Runs after the base configuration, so this default file name takes precedence over
            // any default the base sets.
            browser.DefaultFileName = GetLastFileName();
        }

        /// <summary>
        /// Provides the last file name that was opened or saved as from the persisted state of the application.
        /// </summary>
        /// <returns>Returns the last save as file name.</returns>
        public String GetLastFileName()
        {
            return _state.GetValue<String>(_settingPath, LAST_FILE_KEY, null);
        }

        /// <inheritdoc />
        public override void RememberConfiguration(IFileBrowser browser)
        {
            // The file name is stored before the base remembers its settings; the extension
            // helpers call this only after an OK result.
            _state.SetValue(_settingPath, LAST_FILE_KEY, browser.FileName);

            base.RememberConfiguration(browser);
        }
    }
}
