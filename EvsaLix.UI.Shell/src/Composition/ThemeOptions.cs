/*
 * Holds the default theme identifier, which starts as ThemeIdentifier.Default until it is set.
 */
using EvsaLix.UI.Themes;

namespace EvsaLix.UI.Shell.Composition
{
    public class ThemeOptions
    {
        public ThemeOptions()
        {
            DefaultThemeIdentifier = ThemeIdentifier.Default;
        }

        public ThemeIdentifier DefaultThemeIdentifier { get; set; }
    }
}
