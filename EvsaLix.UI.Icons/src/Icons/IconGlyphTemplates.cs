/*
 * Builds a DataTemplate whose visual tree is a single IconControl showing a given IconDescriptor,
 * either from XAML markup or through a value converter. Both routes call BuildVectorTemplate,
 * which turns off hit testing and sets Foreground only when a brush is supplied.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace EvsaLix.UI.Icons
{
    [MarkupExtensionReturnType(typeof(DataTemplate))]
    public class IconControlGlyphTemplateExtension : MarkupExtension
    {
        public IconDescriptor Icon { get; set; }

        public Brush Foreground { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Icon is null)
            {
                return null;
            }

            return BuildVectorTemplate(Icon, Foreground);
        }

        internal static DataTemplate BuildVectorTemplate(IconDescriptor iconDescriptor, Brush foregroundBrush)
        {
            DataTemplate dataTemplate = new DataTemplate();
            FrameworkElementFactory iconControlFactory = new FrameworkElementFactory(typeof(IconControl));

            // With hit testing off, pointer input passes to whatever lies beneath the glyph.
            iconControlFactory.SetValue(UIElement.IsHitTestVisibleProperty, false);
            iconControlFactory.SetValue(IconControl.IconProperty, iconDescriptor);
            dataTemplate.VisualTree = iconControlFactory;

            // A null brush leaves Foreground unset, so it comes from style or inheritance.
            if (foregroundBrush is object)
            {
                iconControlFactory.SetValue(Control.ForegroundProperty, foregroundBrush);
            }

            return dataTemplate;
        }
    }

    public class IconDescriptorToGlyphTemplateConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything not an IconDescriptor, including null, converts to null; descriptors get a
            // template with no foreground brush.
            if (!(value is IconDescriptor iconDescriptor))
            {
                return null;
            }

            return IconControlGlyphTemplateExtension.BuildVectorTemplate(iconDescriptor, null);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returning itself lets XAML use the converter inline as a markup extension, without a
        /// resource entry.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
