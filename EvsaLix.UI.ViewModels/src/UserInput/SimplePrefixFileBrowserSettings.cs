/*
 * Extends the base file browser settings with a fixed default file name prefix. Configure applies
 * the base configuration first and then sets DefaultFileName to the prefix, or to an empty string
 * when the prefix is null. For save browsers it also turns off automatic appending of the default
 * extension.
 */
using EvsaLix.Configuration;
using EvsaLix.UI.Configuration;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.UserInput
{
    public class SimplePrefixFileBrowserSettings : FileBrowserSettings
    {
        private readonly string _fileNamePrefix;

        public SimplePrefixFileBrowserSettings(IDirectState state, IFileSystem fileSystem, SettingPath settingPath, string fileNamePrefix) : base(state, fileSystem, settingPath)
        {
            this._fileNamePrefix = fileNamePrefix;
        }

        public override void Configure(IFileBrowser browser)
        {
            base.Configure(browser);
            browser.DefaultFileName = this._fileNamePrefix ?? "";
            if (browser is ISaveFileBrowser saveBrowser)
            {
                saveBrowser.AlwaysAppendDefaultExtension = false;
            }
        }
    }
}
