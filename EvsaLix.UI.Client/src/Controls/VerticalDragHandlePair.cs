/*
 * Links two VerticalDragHandles through the attached Target property. Dragging the source while
 * holding Control or Shift also shifts the target. Setting Target on a handle subscribes a weak
 * DragDelta handler to it. The handler records the source's X in the private attached
 * LastXPosition and moves the target only when the source's X differs from the value recorded at
 * the previous drag event.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace EvsaLix.UI.Controls
{
    public static class VerticalDragHandlePair
    {
        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.RegisterAttached(
                "Target",
                typeof(VerticalDragHandle),
                typeof(VerticalDragHandlePair),
                new PropertyMetadata(null, OnTargetChanged));

        /// <summary>
        /// NaN means no position has been recorded yet, so the first drag event after linking only
        /// records X and moves nothing.
        /// </summary>
        private static readonly DependencyProperty LastXPositionProperty =
            DependencyProperty.RegisterAttached(
                "LastXPosition",
                typeof(double),
                typeof(VerticalDragHandlePair),
                new PropertyMetadata(double.NaN));

        private static void SetLastXPosition(DependencyObject element, double value)
        {
            element.SetValue(LastXPositionProperty, value);
        }

        private static double GetLastXPosition(DependencyObject element)
        {
            return (double)element.GetValue(LastXPositionProperty);
        }

        public static VerticalDragHandle? GetTarget(DependencyObject element)
        {
            return (VerticalDragHandle?)element.GetValue(TargetProperty);
        }

        public static void SetTarget(DependencyObject element, VerticalDragHandle value)
        {
            element.SetValue(TargetProperty, value);
        }

        private static void OnDragDeltaChanged(object? sender, DragDeltaEventArgs e)
        {
            if (sender is not VerticalDragHandle source)
            {
                return;
            }

            var lastX = GetLastXPosition(source);
            SetLastXPosition(source, source.X);

            // A zero or NaN change means the source did not move, for example when pinned at a
            // limit, so the target is left alone too.
            var changeX = lastX - source.X;
            if ((double.IsNaN(changeX)) || (Math.Abs(changeX) < double.Epsilon))
            {
                return;
            }

            // The switch matches exact modifier sets. Control moves the target against the drag
            // and Shift moves it with the drag; both keys together or none fall to 0. Example: a
            // drag of +5 with Control gives -5.
            var resizeFactor = Keyboard.Modifiers switch
            {
                ModifierKeys.Control => -e.HorizontalChange,
                ModifierKeys.Shift => e.HorizontalChange,
                _ => 0.0
            };

            if (Math.Abs(resizeFactor) < double.Epsilon)
            {
                return;
            }

            var target = GetTarget(source);
            if (target == null)
            {
                return;
            }

            // Clamps to the target's own bounds. Example: target X 10, MinX 0, MaxX 100, factor
            // -15 gives 0.
            var newX = Math.Min(target.MaxX, Math.Max(target.MinX, target.X + resizeFactor));
            if (Math.Abs(target.X - newX) > double.Epsilon)
            {
                target.SetCurrentValue(VerticalDragHandle.XProperty, newX);
            }
        }

        private static void OnTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Target set on anything other than a VerticalDragHandle is ignored.
            if (d is not VerticalDragHandle source)
            {
                return;
            }

            // Only a change from null to a handle subscribes, and only a change from a handle to
            // null unsubscribes. Switching directly from one target to another keeps the existing
            // subscription, which reads the new Target on each drag.
            var add = ((e.OldValue == null) && e.NewValue is VerticalDragHandle);
            var remove = ((e.OldValue is VerticalDragHandle) && (e.NewValue == null));

            if (add)
            {
                WeakEventManager<VerticalDragHandle, DragDeltaEventArgs>.AddHandler(source, nameof(Thumb.DragDelta),
                    OnDragDeltaChanged);
            }

            if (remove)
            {
                WeakEventManager<VerticalDragHandle, DragDeltaEventArgs>.RemoveHandler(source, nameof(Thumb.DragDelta),
                    OnDragDeltaChanged);
            }
        }
    }
}
