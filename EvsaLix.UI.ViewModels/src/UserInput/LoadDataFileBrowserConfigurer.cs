/*
 * Prepares a file browser for opening data files and remembers what the user picked. Configure
 * sets the title and adds one filter built from the application's data file description. It also
 * restores the last directory and filter stored under the file operation settings path.
 * RememberConfiguration writes those two values back and persists the settings, so it is called
 * after the browser has a file name.
 */
using System;
using System.IO;
using System.Linq;
using EvsaLix.Application;
using EvsaLix.Configuration;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.UserInput
{
    public sealed class LoadDataFileBrowserConfigurer : IFileBrowserConfigurer<IFileBrowser>
    {
        const string LastOpenDirectoryKey = "lastOpenDirectory";
        const string LastOpenFilterKey = "lastOpenFilter";

        private readonly IApplicationInfo _applicationInfo;
        private readonly IAppSettings _appSettings;

        public LoadDataFileBrowserConfigurer(IAppSettings appSettings, IApplicationInfo applicationInfo)
        {
            this._appSettings = appSettings ?? throw new ArgumentNullException(nameof(appSettings));
            this._applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));
        }

        public void Configure(IFileBrowser browser)
        {
            browser.Title = SPResource.Open;
            // File types
            browser.Filters.Add(new FileFilter(_applicationInfo.DataFileInfo.DisplayName, _applicationInfo.DataFileInfo.Extensions.ToArray()));

            // Set directory
            if (_appSettings.TryGetValue(ReservedConfigurationKeys.FileOperationPath, LastOpenDirectoryKey, out string lastDirectory))
            {
                browser.InitialDirectory = lastDirectory;
            }

            // Set selected filter
            if (_appSettings.TryGetValue(ReservedConfigurationKeys.FileOperationPath, LastOpenFilterKey, out string lastFilterName))
            {
                // The stored value is compared with each filter's ExtensionList; when nothing
                // matches, SelectedFilter is set to null.
                var filter = browser.Filters.FirstOrDefault(f => f.ExtensionList == lastFilterName);
                browser.SelectedFilter = filter;
            }
        }

        public void RememberConfiguration(IFileBrowser browser)
        {
            // Only the directory of the chosen file is kept, and a browser with no selected filter
            // stores an empty string as the filter.
            _appSettings.SetValue(ReservedConfigurationKeys.FileOperationPath, LastOpenDirectoryKey, Path.GetDirectoryName(browser.FileName));
            _appSettings.SetValue(ReservedConfigurationKeys.FileOperationPath, LastOpenFilterKey, browser.SelectedFilter?.ExtensionList ?? string.Empty);
            _appSettings.Persist();
        }
    }
}
