using System;
using System.Windows;
using System.Windows.Controls;

namespace EvsaLix.UI.Controls
{
    /// <summary>Logic for positioning elements within a canvas</summary>
    public static class CanvasPositioning
    {
        #region Dynamic Properties

        /// <summary>
        /// Identifies the LeftEdge attached dependency property
        /// </summary>
        public static readonly DependencyProperty LeftEdgeProperty =
            DependencyProperty.RegisterAttached("LeftEdge",
                typeof(double),
                typeof(CanvasPositioning),
                new PropertyMetadata(double.NaN, OnLeftEdgeChanged));

        /// <summary>
        /// Identifies the RightEdge attached dependency property
        /// </summary>
        public static readonly DependencyProperty RightEdgeProperty =
            DependencyProperty.RegisterAttached("RightEdge",
                typeof(double),
                typeof(CanvasPositioning),
                new PropertyMetadata(double.NaN, OnRightEdgeChanged));

        /// <summary>
        /// Identifies the BottomEdge attached dependency property
        /// </summary>
        public static readonly DependencyProperty BottomEdgeProperty =
            DependencyProperty.RegisterAttached("BottomEdge",
                typeof(double),
                typeof(CanvasPositioning),
                new PropertyMetadata(double.NaN, OnBottomEdgeChanged));

        /// <summary>
        /// Identifies the TopEdge attached dependency property.  Basically a wrapper for the existing Canvas.Top attached property
        /// <para>This is added for consistency purposes, and should be the prefered property for use as the existing canvas property is not guaranteed to
        /// remain unchanged</para>
        /// </summary>
        public static readonly DependencyProperty TopEdgeProperty =
            DependencyProperty.RegisterAttached("TopEdge",
                typeof(double),
                typeof(CanvasPositioning),
                new PropertyMetadata(double.NaN, OnTopEdgeChanged));

        /// <summary>
        /// Identifies the LeftEdgeOffset attached dependency property.  This offset is added to the LeftEdge value to provide the true left of an element
        /// <para>This will allow the setting of a left value on an element at a specific place on the canvas, but with a value that essentially right aligns that
        /// element</para>
        /// </summary>
        public static readonly DependencyProperty LeftEdgeOffsetProperty =
            DependencyProperty.RegisterAttached("LeftEdgeOffset",
                typeof(double),
                typeof(CanvasPositioning),
                new PropertyMetadata(double.NaN, OnLeftEdgeOffsetChanged));
        #endregion

        #region Callbacks

        private static void OnBottomEdgeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element)
            {
                UpdateFrameworkElementBounds(element);
            }
        }

        private static void OnLeftEdgeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element)
            {
                UpdateFrameworkElementBounds(element);
            }
        }

        private static void OnLeftEdgeOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element)
            {
                UpdateFrameworkElementBounds(element);
            }
        }

        private static void OnRightEdgeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element)
            {
                UpdateFrameworkElementBounds(element);
            }
        }

        private static void OnTopEdgeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element)
            {
                UpdateFrameworkElementBounds(element);
            }
        }

        #endregion

        #region Instance methods and functions

        /// <summary />
        public static double GetBottomEdge(FrameworkElement element)
        {
            return (double)element.GetValue(BottomEdgeProperty);
        }

        /// <summary />
        public static double GetLeftEdge(FrameworkElement element)
        {
            return (double)element.GetValue(LeftEdgeProperty);
        }

        /// <summary />
        public static double GetLeftEdgeOffset(FrameworkElement element)
        {
            return (double)element.GetValue(LeftEdgeOffsetProperty);
        }

        /// <summary />
        public static double GetRightEdge(FrameworkElement element)
        {
            return (double)element.GetValue(RightEdgeProperty);
        }

        /// <summary />
        public static double GetTopEdge(FrameworkElement element)
        {
            return (double)element.GetValue(TopEdgeProperty);
        }

        /// <summary>
        /// Takes all five edge values into Canvas.Left, Canvas.Top, Width and Height. A change to
        /// any one of them recomputes every value, so they stay consistent.
        /// </summary>
        private static void UpdateFrameworkElementBounds(FrameworkElement element)
        {
            // Handle left position
            double elementLeft = GetLeftEdge(element);
            double elementRight = GetRightEdge(element);
            double elementTop = GetTopEdge(element);
            double elementBottom = GetBottomEdge(element);
            double elementLeftOffset = GetLeftEdgeOffset(element);
            
            // The offset is optional. When unset (NaN) the left edge is used as is, so left 100
            // with offset -40 places the element at 60.
            if (!double.IsNaN(elementLeftOffset))
            {
                elementLeft += elementLeftOffset;
            }

            // Unset edges are NaN and are written as such, which Canvas treats as no position on
            // that side.
            Canvas.SetLeft(element, elementLeft);
            Canvas.SetTop(element, elementTop);

            // Calculate width or height when appropiate.  Use the larger of 2 values
            if (!double.IsNaN(elementRight) && !double.IsNaN(elementLeft))
            {
                // Width is clamped to 0 when the right edge lies left of the left one.
                // SetCurrentValue keeps any existing binding on Width in place.
                element.SetCurrentValue(FrameworkElement.WidthProperty, Math.Max(elementRight - elementLeft, 0));
            }

            if (!double.IsNaN(elementTop) && !double.IsNaN(elementBottom))
            {
                // Height follows the same rule from top to bottom: top 50 and bottom 30 give 0,
                // not a negative height.
                element.SetCurrentValue(FrameworkElement.HeightProperty, Math.Max(elementBottom - elementTop, 0));
            }
        }

        /// <summary />
        public static void SetBottomEdge(FrameworkElement element, double value)
        {
            element.SetValue(BottomEdgeProperty, value);
        }

        /// <summary />
        public static void SetLeftEdge(FrameworkElement element, double value)
        {
            element.SetValue(LeftEdgeProperty, value);
        }

        /// <summary />
        public static void SetLeftEdgeOffset(FrameworkElement element, double value)
        {
            element.SetValue(LeftEdgeOffsetProperty, value);
        }

        /// <summary />
        public static void SetRightEdge(FrameworkElement element, double value)
        {
            element.SetValue(RightEdgeProperty, value);
        }

        /// <summary />
        public static void SetTopEdge(FrameworkElement element, double value)
        {
            element.SetValue(TopEdgeProperty, value);
        }

        #endregion
    }
}
