/*
 * Reads, watches and saves the app theme as three settings under the theme path: primary hue and
 * accent hue by enum name, and dark mode as a bool. Reading starts from a default theme and
 * overrides each part only where a usable setting exists. Saving writes the same names, so a later
 * read parses them back.
 */
using DynamicData;
using Newtonsoft.Json;
using EvsaLix.Extensions;
using EvsaLix.UI.Themes;
using System;
using System.IO;
using System.Reactive.Linq;

namespace EvsaLix.Configuration
{
    public static class ThemeExtensions
    {
        public const string PRIMARY_SWATCH_KEY = "primarySwatch";
        public const string ACCENT_SWATCH_KEY = "accentSwatch";
        public const string MODE_KEY = "isDark";

        public static readonly SettingPath ThemePath = SettingPath.Create("theme");

        public static ThemeIdentifier GetThemeIdentifier(this IAppSettings appSettings, ThemeIdentifier defaultTheme = null)
        {
            if (defaultTheme == null)
            {
                defaultTheme = ThemeIdentifier.Default;
            }

            var primarySwatch = defaultTheme.PrimaryHue;
            var accentSwatch = defaultTheme.AccentHue;
            var mode = defaultTheme.PaperStyle;


            // An empty or unparseable name keeps the default; for example, a stored name that is
            // not a PrimaryHue member leaves the default primary hue.
            if (appSettings.TryGetValue(ThemePath, PRIMARY_SWATCH_KEY, out string primarySwatchValue) && !string.IsNullOrEmpty(primarySwatchValue))
            {
                primarySwatch = Enum.TryParse(primarySwatchValue, out PrimaryHue p) ? p : primarySwatch;
            }

            if (appSettings.TryGetValue(ThemePath, ACCENT_SWATCH_KEY, out string accentSwatchValue) && !string.IsNullOrEmpty(accentSwatchValue))
            {
                accentSwatch = Enum.TryParse(accentSwatchValue, out AccentHue a) ? a : accentSwatch;
            }

            // Mode changes only when the setting is present: true gives Dark and false gives
            // Light.
            if (appSettings.TryGetValue(ThemePath, MODE_KEY, out bool isDarkModeValue))
            {
                mode = isDarkModeValue ? PaperStyle.Dark : PaperStyle.Light;
            }

            return new ThemeIdentifier(mode, primarySwatch, accentSwatch);
        }

        public static IObservable<ThemeIdentifier> ObserveThemeIdentifier(this IAppSettings appSettings, ThemeIdentifier defaultTheme = null)
        {
            // StartWith gives each source an initial value, so CombineLatest emits once on
            // subscription and again on any change. The emitted values are ignored, and the theme
            // is reread from settings each time.
            return Observable.CombineLatest(
                    appSettings.ObserveSetting(ThemePath, PRIMARY_SWATCH_KEY, string.Empty).StartWith(string.Empty),
                    appSettings.ObserveSetting(ThemePath, ACCENT_SWATCH_KEY, string.Empty).StartWith(string.Empty),
                    appSettings.ObserveSetting(ThemePath, MODE_KEY, false).StartWith(false),
                    (_, __, ___) => GetThemeIdentifier(appSettings, defaultTheme)
                );
        }

        public static void SaveThemeIdentifier(this IAppSettings appSettings, ThemeIdentifier defaultTheme)
        {
            appSettings.SetValue(ThemePath, PRIMARY_SWATCH_KEY, defaultTheme.PrimaryHue.ToString());
            appSettings.SetValue(ThemePath, ACCENT_SWATCH_KEY, defaultTheme.AccentHue.ToString());
            appSettings.SetValue(ThemePath, MODE_KEY, defaultTheme.PaperStyle == PaperStyle.Dark);
            appSettings.Persist();
        }
    }
}
