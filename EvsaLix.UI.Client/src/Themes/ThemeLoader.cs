using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace EvsaLix.UI.Themes
{
    /// <summary>
    /// Loads a theme: works out the colour set of its hues, puts the matching brushes into the
    /// application resources (when an application runs), makes it the active theme and raises
    /// ThemeChanged. Hues take their Material Design 500 colours; Default is deep purple for the
    /// primary hue and lime for the accent.
    /// </summary>
    public static class ThemeLoader
    {
        private static readonly Dictionary<string, string> HueColors = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["Default"] = "#673AB7", ["Yellow"] = "#FFEB3B", ["Amber"] = "#FFC107", ["DeepOrange"] = "#FF5722",
            ["LightBlue"] = "#03A9F4", ["Teal"] = "#009688", ["Cyan"] = "#00BCD4", ["Pink"] = "#E91E63",
            ["Green"] = "#4CAF50", ["DeepPurple"] = "#673AB7", ["Indigo"] = "#3F51B5", ["LightGreen"] = "#8BC34A",
            ["Blue"] = "#2196F3", ["Lime"] = "#CDDC39", ["Red"] = "#F44336", ["Orange"] = "#FF9800",
            ["Purple"] = "#9C27B0", ["BlueGrey"] = "#607D8B", ["Grey"] = "#9E9E9E", ["Brown"] = "#795548",
        };

        public static event EventHandler ThemeChanged;

        public static Theme ActiveTheme { get; private set; }

        public static void Load(ThemeIdentifier themeIdentifier)
        {
            if (themeIdentifier == null)
            {
                throw new ArgumentNullException(nameof(themeIdentifier));
            }

            var primary = HueColor(themeIdentifier.PrimaryHue.ToString());
            var accent = themeIdentifier.AccentHue == AccentHue.Default ? HueColor("Lime") : HueColor(themeIdentifier.AccentHue.ToString());
            var colorSet = new ThemeColorSet(
                new ThemeColor(Blend(primary, Colors.White, 0.4)),
                new ThemeColor(primary),
                new ThemeColor(Blend(primary, Colors.Black, 0.3)),
                new ThemeColor(accent));

            var resources = System.Windows.Application.Current?.Resources;
            if (resources != null)
            {
                SetBrushes(resources, "PrimaryHueLight", colorSet.PrimaryLight);
                SetBrushes(resources, "PrimaryHueMid", colorSet.PrimaryMid);
                SetBrushes(resources, "PrimaryHueDark", colorSet.PrimaryDark);
                SetBrushes(resources, "SecondaryAccent", colorSet.Accent);
            }

            ActiveTheme = new Theme(themeIdentifier, colorSet);
            ThemeChanged?.Invoke(null, EventArgs.Empty);
        }

        private static Color HueColor(string hue) => (Color)ColorConverter.ConvertFromString(HueColors[hue]);

        private static Color Blend(Color color, Color with, double amount) => Color.FromRgb(
            (byte)(color.R + (with.R - color.R) * amount),
            (byte)(color.G + (with.G - color.G) * amount),
            (byte)(color.B + (with.B - color.B) * amount));

        private static void SetBrushes(ResourceDictionary resources, string name, ThemeColor themeColor)
        {
            resources[name + "Brush"] = new SolidColorBrush(themeColor.Color);
            resources[name + "ForegroundBrush"] = new SolidColorBrush(themeColor.Foreground);
        }
    }

    /// <summary>A loaded theme: its identifier and the colours worked out for it.</summary>
    public sealed class Theme
    {
        public Theme(ThemeIdentifier identifier, ThemeColorSet colorSet)
        {
            Identifier = identifier;
            ColorSet = colorSet;
        }

        public ThemeIdentifier Identifier { get; }

        public ThemeColorSet ColorSet { get; }
    }

    public sealed class ThemeColorSet
    {
        public ThemeColorSet(ThemeColor primaryLight, ThemeColor primaryMid, ThemeColor primaryDark, ThemeColor accent)
        {
            PrimaryLight = primaryLight;
            PrimaryMid = primaryMid;
            PrimaryDark = primaryDark;
            Accent = accent;
        }

        public ThemeColor PrimaryLight { get; }
        public ThemeColor PrimaryMid { get; }
        public ThemeColor PrimaryDark { get; }
        public ThemeColor Accent { get; }
    }

    /// <summary>A colour with the text colour that reads on it: near-black on light colours, white on dark ones.</summary>
    public sealed class ThemeColor
    {
        public ThemeColor(Color color)
        {
            Color = color;
            Foreground = (0.299 * color.R + 0.587 * color.G + 0.114 * color.B) / 255 > 0.6
                ? ThemeColors.DarkForegroundColor
                : ThemeColors.LightForegroundColor;
        }

        public Color Color { get; }

        public Color Foreground { get; }
    }
}
