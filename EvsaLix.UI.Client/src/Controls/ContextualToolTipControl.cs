/*
 * Defines a lookless control that holds four texts for a tooltip template to display: a header, a
 * description, an explanation and an accelerator gesture. The static constructor points
 * DefaultStyleKey at the type itself. WPF therefore looks up the control's template in the theme
 * style keyed by ContextualToolTipControl instead of using the style inherited from Control.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvsaLix.UI.Controls
{
    public class ContextualToolTipControl : Control
    {
        /// <summary>
        /// All four properties default to null and have no change callbacks, so they only store
        /// values for the template to read.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof (string),
                typeof (ContextualToolTipControl), new PropertyMetadata());

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof (string),
                typeof (ContextualToolTipControl), new PropertyMetadata());

        public static readonly DependencyProperty ExplanationProperty =
            DependencyProperty.Register("Explanation", typeof (string),
                typeof (ContextualToolTipControl), new PropertyMetadata());

        public static readonly DependencyProperty AcceleratorGestureProperty =
            DependencyProperty.Register("AcceleratorGesture", typeof (string),
                typeof (ContextualToolTipControl), new PropertyMetadata());

        static ContextualToolTipControl()
        {
            // Without this override the control would have no template of its own and would render
            // nothing.
            DefaultStyleKeyProperty.OverrideMetadata(typeof (ContextualToolTipControl),
                new FrameworkPropertyMetadata(typeof (ContextualToolTipControl)));
        }

        public string Header
        {
            get { return (string) GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public string Description
        {
            get { return (string) GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public string Explanation
        {
            get { return (string) GetValue(ExplanationProperty); }
            set { SetValue(ExplanationProperty, value); }
        }

        public string AcceleratorGesture
        {
            get { return (string) GetValue(AcceleratorGestureProperty); }
            set { SetValue(AcceleratorGestureProperty, value); }
        }
    }
}
