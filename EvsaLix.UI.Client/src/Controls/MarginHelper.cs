/*
 * Supplies four attached properties, Left, Top, Right and Bottom, that each set one side of an
 * element's Margin. Any change to any of them rebuilds the whole Margin from all four values
 * through one shared callback.
 */
using System.Windows;

namespace EvsaLix.UI.Controls
{
    public static class MarginHelper
    {
        /// <summary>
        /// All four sides default to 0 and share UpdateMargin, so the order of setting does not
        /// matter.
        /// </summary>
        public static readonly DependencyProperty LeftProperty = DependencyProperty.RegisterAttached("Left",
            typeof(double), typeof(MarginHelper), new PropertyMetadata(0d, UpdateMargin));

        public static readonly DependencyProperty RightProperty = DependencyProperty.RegisterAttached(
            "Right", typeof(double), typeof(MarginHelper), new PropertyMetadata(0d, UpdateMargin));

        public static readonly DependencyProperty TopProperty = DependencyProperty.RegisterAttached("Top",
            typeof(double), typeof(MarginHelper), new PropertyMetadata(0d, UpdateMargin));

        public static readonly DependencyProperty BottomProperty = DependencyProperty.RegisterAttached(
            "Bottom", typeof(double), typeof(MarginHelper), new PropertyMetadata(0d, UpdateMargin));

        public static double GetBottom(FrameworkElement element)
        {
            return (double)element.GetValue(BottomProperty);
        }

        public static double GetLeft(FrameworkElement element)
        {
            return (double)element.GetValue(LeftProperty);
        }

        public static double GetRight(FrameworkElement element)
        {
            return (double)element.GetValue(RightProperty);
        }

        public static double GetTop(FrameworkElement element)
        {
            return (double)element.GetValue(TopProperty);
        }

        public static void SetBottom(FrameworkElement element, double value)
        {
            element.SetValue(BottomProperty, value);
        }

        public static void SetLeft(FrameworkElement element, double value)
        {
            element.SetValue(LeftProperty, value);
        }

        public static void SetRight(FrameworkElement element, double value)
        {
            element.SetValue(RightProperty, value);
        }

        public static void SetTop(FrameworkElement element, double value)
        {
            element.SetValue(TopProperty, value);
        }

        /// <summary>
        /// Reads all four attached values and writes a new Thickness. For example, Left=5 then
        /// Top=3 yields Thickness(5,3,0,0). Any Margin set directly is overwritten, with unset
        /// sides becoming 0. SetCurrentValue keeps an existing binding or local value source on
        /// Margin in place. Elements that are not FrameworkElement are ignored.
        /// </summary>
        private static void UpdateMargin(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            if (element is not FrameworkElement fe)
            { 
                return;
            }
            fe.SetCurrentValue(FrameworkElement.MarginProperty, new Thickness(GetLeft(fe), GetTop(fe), GetRight(fe), GetBottom(fe)));
        }
    }
}
