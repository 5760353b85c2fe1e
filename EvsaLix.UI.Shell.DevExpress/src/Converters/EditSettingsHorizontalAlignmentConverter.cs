/*
 * Converts between the DevExpress editor-settings alignment enum and the WPF HorizontalAlignment
 * enum, so editor alignment settings can be bound to WPF layout properties and back. Members with
 * the same name map to each other, and any value that does not match falls back to a fixed default
 * in each direction.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Editors.Settings;

namespace EvsaLix.UI.Shell.Converters
{
    public class EditSettingsHorizontalAlignmentConverter : IValueConverter
    {
        /// <summary>
        /// Anything that is not an EditSettingsHorizontalAlignment, or is a member without a case
        /// here, becomes Stretch. For example, EditSettingsHorizontalAlignment.Default turns into
        /// Stretch, but Stretch converts back to EditSettingsHorizontalAlignment.Stretch, so
        /// Default does not survive a round trip.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is EditSettingsHorizontalAlignment alignment)
            {
                switch (alignment)
                {
                    case EditSettingsHorizontalAlignment.Left:
                        return HorizontalAlignment.Left;
                    case EditSettingsHorizontalAlignment.Center:
                        return HorizontalAlignment.Center;
                    case EditSettingsHorizontalAlignment.Right:
                        return HorizontalAlignment.Right;
                    case EditSettingsHorizontalAlignment.Stretch:
                        return HorizontalAlignment.Stretch;
                }
            }

            return HorizontalAlignment.Stretch;
        }

        /// <summary>
        /// A null or non-HorizontalAlignment value, or one without a case, falls back to
        /// EditSettingsHorizontalAlignment.Default.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is HorizontalAlignment alignment)
            {
                switch (alignment)
                {
                    case HorizontalAlignment.Left:
                        return EditSettingsHorizontalAlignment.Left;
                    case HorizontalAlignment.Center:
                        return EditSettingsHorizontalAlignment.Center;
                    case HorizontalAlignment.Right:
                        return EditSettingsHorizontalAlignment.Right;
                    case HorizontalAlignment.Stretch:
                        return EditSettingsHorizontalAlignment.Stretch;
                }
            }

            return EditSettingsHorizontalAlignment.Default;
        }
    }
}
