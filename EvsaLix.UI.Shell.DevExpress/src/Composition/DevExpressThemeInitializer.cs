using System;
using System.Windows;
using EvsaLix.Composition;
using EvsaLix.Configuration;
using EvsaLix.UI.Themes;

namespace EvsaLix.UI.Shell.Composition
{
    /// <summary>
    /// Used to set any theming that is required by the DevExpress UI
    /// </summary>
    public sealed class DevExpressThemeInitializer : IWpfInitializer
    {
        private readonly IAppSettings _appSettings;
        private readonly ThemeOptions _themeOptions;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="appSettings">The application settings</param>
        /// <param name="themeOptions">The theme options</param>
        public DevExpressThemeInitializer(IAppSettings appSettings, ThemeOptions themeOptions)
        {
            _appSettings = appSettings ?? throw new ArgumentNullException(nameof(appSettings));
            _themeOptions = themeOptions ?? throw new ArgumentNullException(nameof(themeOptions));
        }

        /// <inheritdoc />
        public void Initialize(System.Windows.Application application)
        {
            // A stored theme identifier wins; the default from ThemeOptions is used only when none
            // is stored.
            var themeIdentifier = _appSettings.GetThemeIdentifier(_themeOptions.DefaultThemeIdentifier);

            // The theme is loaded before it is saved, so a load that throws leaves the stored
            // identifier untouched.
            ThemeLoader.Load(themeIdentifier);

            // Saving the resolved identifier writes the default on first run, so later starts read
            // it back.
            _appSettings.SaveThemeIdentifier(themeIdentifier);

            // DevExpress theme activation runs last, after the theme resources are loaded.
            DevExpressThemeLoader.ActivateTheme();
        }
    }
}
