/*
 * Gives XAML a new solid brush from Color at a fixed 0.54 opacity each time the extension is
 * evaluated.
 */
using System;
using System.Windows.Media;
using System.Windows;
using System.Windows.Markup;

namespace EvsaLix.UI.Converters;

[MarkupExtensionReturnType(typeof(SolidColorBrush))]
public class IconBrushExtension : MarkupExtension
{
    public IconBrushExtension() {}

    public IconBrushExtension(Color color)
    {
        Color = color;
    }

    public Color Color { get; set; }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        // FromRgb drops Color's alpha, so only the brush opacity applies.
        return new SolidColorBrush(Color.FromRgb(Color.R, Color.G, Color.B))
               {
                   Opacity = 0.54
               };
    }
}
