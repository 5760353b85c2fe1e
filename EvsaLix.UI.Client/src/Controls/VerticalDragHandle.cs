/*
 * Implements a Thumb that holds a horizontal position X, kept between MinX and MaxX, and moves X
 * by the horizontal drag distance. Coercion keeps MaxX at or above MinX and keeps X within both
 * bounds. Changing MinX re-coerces MaxX and then X, and changing MaxX re-coerces X, so the bounds
 * stay consistent. X binds two-way by default, so drag results reach a bound source.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace EvsaLix.UI.Controls
{
    public class VerticalDragHandle : Thumb
    {
        public static readonly DependencyProperty XProperty =
            DependencyProperty.Register(
                nameof(X),
                typeof(double),
                typeof(VerticalDragHandle),
                new FrameworkPropertyMetadata(
                    defaultValue: 0.0,
                    flags: FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    propertyChangedCallback: null,
                    coerceValueCallback: CoerceX));

        public static readonly DependencyProperty MinXProperty =
            DependencyProperty.Register(
                nameof(MinX),
                typeof(double),
                typeof(VerticalDragHandle),
                new PropertyMetadata(
                    0.0,
                    WhenMinXChanges));

        /// <summary>
        /// The default double.MaxValue leaves X with no practical upper limit until MaxX is set.
        /// </summary>
        public static readonly DependencyProperty MaxXProperty =
            DependencyProperty.Register(
                nameof(MaxX),
                typeof(double),
                typeof(VerticalDragHandle),
                new PropertyMetadata(
                    double.MaxValue,
                    WhenMaxXChanges,
                    CoerceMaxX));

        static VerticalDragHandle()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VerticalDragHandle), new FrameworkPropertyMetadata(typeof(VerticalDragHandle)));
        }

        public VerticalDragHandle()
        {
            DragDelta += WhenDragDeltaChanges;

            // A left-right resize cursor matches the only axis this handle moves along.
            Cursor = Cursors.SizeWE;
        }

        public double X
        {
            get => (double)GetValue(XProperty);
            set => SetValue(XProperty, value);
        }

        public double MinX
        {
            get => (double)GetValue(MinXProperty);
            set => SetValue(MinXProperty, value);
        }

        public double MaxX
        {
            get => (double)GetValue(MaxXProperty);
            set => SetValue(MaxXProperty, value);
        }

        /// <summary>
        /// Keeps MaxX from falling below MinX. Example: MinX 50 with MaxX set to 20 stores 50; MaxX
        /// 80 is kept.
        /// </summary>
        private static object? CoerceMaxX(DependencyObject d, object? value)
        {
            if (d is not VerticalDragHandle control)
            {
                return value;
            }

            var minX = control.MinX;
            if (!((double)value! < minX))
            {
                return value;
            }
            else
            {
                return minX;
            }
        }

        /// <summary>
        /// MinX is checked first, then MaxX. Example: MinX 0, MaxX 100: X 150 becomes 100, X -10
        /// becomes 0, X 40 stays 40.
        /// </summary>
        private static object? CoerceX(DependencyObject d, object? value)
        {
            if (d is not VerticalDragHandle control)
            {
                return value;
            }

            var x = (double)value!;
            var minX = control.MinX;

            if (x < minX)
            {
                return minX;
            }
            else
            {
                var maxX = control.MaxX;
                if (x > maxX)
                {
                    return maxX;
                }
                else
                {
                    return x;
                }
            }
        }

        private void WhenDragDeltaChanges(object sender, DragDeltaEventArgs e)
        {
            // The drag change is added to the current X and then clamped. Example: X 90, MaxX 100,
            // drag +25 gives 115, which is clamped to 100.
            var newX = X + e.HorizontalChange;

            if (newX < MinX)
            {
                newX = MinX;
            }

            if (newX > MaxX)
            {
                newX = MaxX;
            }

            // Skips the write when clamping leaves X unchanged, for example when dragging against
            // a limit. SetCurrentValue keeps any binding on X in place.
            if (Math.Abs(newX - X) > double.Epsilon)
            {
                SetCurrentValue(XProperty, newX);
            }
             
        }

        /// <summary>
        /// A new MaxX can leave X out of range, so X is coerced again.
        /// </summary>
        private static void WhenMaxXChanges(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not VerticalDragHandle control)
            {
                return;
            }

            control.CoerceValue(XProperty);
        }

        private static void WhenMinXChanges(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not VerticalDragHandle control)
            {
                return;
            }

            // MaxX is coerced first so that X is then clamped against the already-corrected upper
            // bound.
            control.CoerceValue(MaxXProperty);
            control.CoerceValue(XProperty);
        }
    }
}
