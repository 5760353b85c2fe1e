/*
 * Identifies a theme by paper style, primary hue and accent hue, with value equality over all
 * three. Default is one shared instance of the light style with default hues.
 */
using System;
using System.Collections.Generic;

namespace EvsaLix.UI.Themes
{
    public sealed class ThemeIdentifier : IEquatable<ThemeIdentifier>
    {
        public ThemeIdentifier(PaperStyle paperStyle, PrimaryHue primaryHue, AccentHue accentHue)
        {
            PaperStyle = paperStyle;
            PrimaryHue = primaryHue;
            AccentHue = accentHue;
        }

        public static ThemeIdentifier Default { get; } = new ThemeIdentifier(
            paperStyle: PaperStyle.Light, primaryHue: PrimaryHue.Default, accentHue: AccentHue.Default);

        public PaperStyle PaperStyle { get; }
        public PrimaryHue PrimaryHue { get; }
        public AccentHue AccentHue { get; }

        public override bool Equals(object? obj)
        {
            return Equals(obj as ThemeIdentifier);
        }

        public bool Equals(ThemeIdentifier? other)
        {
            // Here other != null goes through the overloaded operator, whose EqualityComparer
            // makes the null checks without calling back into this method, so there is no
            // recursion.
            return other != null &&
                   PaperStyle == other.PaperStyle &&
                   PrimaryHue == other.PrimaryHue &&
                   AccentHue == other.AccentHue;
        }

        public override int GetHashCode()
        {
            // The hash folds in all three components, so equal identifiers hash equally, as
            // dictionary keys require.
            int hashCode = -1578546418;
            hashCode = hashCode * -1521134295 + PaperStyle.GetHashCode();
            hashCode = hashCode * -1521134295 + PrimaryHue.GetHashCode();
            hashCode = hashCode * -1521134295 + AccentHue.GetHashCode();
            return hashCode;
        }

        public static bool operator ==(ThemeIdentifier left, ThemeIdentifier right)
        {
            // EqualityComparer handles nulls: two nulls are equal, and a null is never equal to an
            // instance.
            return EqualityComparer<ThemeIdentifier>.Default.Equals(left, right);
        }

        public static bool operator !=(ThemeIdentifier left, ThemeIdentifier right)
        {
            return !(left == right);
        }
    }
}
