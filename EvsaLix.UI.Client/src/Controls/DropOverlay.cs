/*
 * Defines a lookless overlay control that holds one OverlayText string. The DefaultStyleKey
 * override makes WPF take the control's appearance from a theme style keyed by the DropOverlay
 * type.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvsaLix.UI.Controls
{
    public class DropOverlay : Control
    {
        public static readonly DependencyProperty OverlayTextProperty =
            DependencyProperty.Register("OverlayText", typeof (string),
                typeof (DropOverlay), new PropertyMetadata());

        static DropOverlay()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (DropOverlay),
                new FrameworkPropertyMetadata(typeof (DropOverlay)));
        }

        public string OverlayText
        {
            get { return (string) GetValue(OverlayTextProperty); }
            set { SetValue(OverlayTextProperty, value); }
        }
    }
}
