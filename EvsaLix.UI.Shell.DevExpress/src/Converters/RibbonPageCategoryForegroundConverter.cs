/*
 * Chooses the foreground brush for a ribbon page category, taking the color from a
 * RibbonCategoryViewModel set as the category's DataContext. When there is no such view model, it
 * falls back to a shared dark-theme brush.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Markup;
using DevExpress.Xpf.Ribbon;
using EvsaLix.UI.Themes;
using EvsaLix.UI.ViewModels.Ribbon;

namespace EvsaLix.UI.Shell.Converters
{
    public class RibbonPageCategoryForegroundConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// A single static brush is shared by every binding that has no category view model.
        /// </summary>
        private static readonly SolidColorBrush DefaultForeground = new SolidColorBrush(ThemeColors.DarkForegroundColor);

        /// <summary>
        /// A new brush is built on every call from the view model's Foreground color, so later
        /// color changes only show up when the binding converts again.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is RibbonPageCategory category)
            {
                if (category.DataContext is RibbonCategoryViewModel viewModel)
                {
                    return new SolidColorBrush(viewModel.Foreground);
                }
            }

            return DefaultForeground;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
