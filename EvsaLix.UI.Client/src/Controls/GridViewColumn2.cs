/*
 * Extends GridViewColumn with a two-way BoundWidth that mirrors the column's width, a MinWidth
 * floor, a sort order and a per-instance Id. ActualWidth changes are copied into BoundWidth with
 * SetCurrentValue, which leaves any binding in place. BoundWidth changes flow back into Width,
 * clamped to MinWidth, and a NaN BoundWidth means auto-size.
 */
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using EvsaLix.Extensions.ValueTypes;

namespace EvsaLix.UI.Controls
{
    public class GridViewColumn2 : GridViewColumn
    {
        public static readonly DependencyProperty BoundWidthProperty = DependencyProperty.Register(
            nameof(BoundWidth), typeof(double), typeof(GridViewColumn2), new FrameworkPropertyMetadata(double.NaN,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnBoundWidthChanged, null, false,
                UpdateSourceTrigger.PropertyChanged));

        public static readonly DependencyProperty MinWidthProperty = DependencyProperty.Register(
            "MinWidth", typeof(double), typeof(GridViewColumn2), new PropertyMetadata((double)80,OnMinWidthChanged));

        public static readonly DependencyProperty SortOrderProperty = DependencyProperty.Register(
            nameof(SortOrder), typeof(SortOrder), typeof(GridViewColumn2), new PropertyMetadata());

        /// <summary>
        /// Interlocked.Increment on this shared counter gives each new column a distinct Id
        /// starting at 1, even when columns are built on different threads.
        /// </summary>
        private static long LastId = 0;

        public GridViewColumn2()
        {
            // The handler is attached through the weak-event manager, so the subscription does not
            // keep this column alive.
            PropertyChangedEventManager.AddHandler(this, OnActualWidthChanged, nameof(ActualWidth));
            Id = Interlocked.Increment(ref LastId);
        }
        public long Id { get;  }

        [TypeConverter(typeof(SortOrderTypeConverter))]
        public SortOrder SortOrder
        {
            get => (SortOrder) GetValue(SortOrderProperty);
            set => SetValue(SortOrderProperty, value);
        }

        public double MinWidth
        {
            get => (double)GetValue(MinWidthProperty);
            set => SetValue(MinWidthProperty, value);
        }

        public double BoundWidth
        {
            get => (double)GetValue(BoundWidthProperty);
            set => SetValue(BoundWidthProperty, value);
        }
        
        public void AutoSize()
        {
            // Assigning NaN when Width is already NaN is no change and triggers nothing. Width is
            // therefore first set to ActualWidth, so the following NaN forces a fresh auto-size
            // measure.
            if (double.IsNaN(Width))
            {
                Width = ActualWidth;
            }
            Width = double.NaN;
        }

        private void OnActualWidthChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if ( !double.IsNaN(ActualWidth))
            {
                SetCurrentValue(BoundWidthProperty, ActualWidth);
            }
        }

        private static void OnBoundWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is GridViewColumn2 gridViewColumn))
            {
                return;
            }

            var newWidth = (double)e.NewValue;

            if (double.IsNaN(newWidth))
            {
                gridViewColumn.AutoSize();
                return;
            }

            // Example: with MinWidth 80, a BoundWidth of 50 is reset to 80. That re-enters this
            // callback, which then sets Width to 80.
            if ( newWidth < gridViewColumn.MinWidth)
            {
                gridViewColumn.SetCurrentValue(BoundWidthProperty, gridViewColumn.MinWidth);
            }
            else
            {
                gridViewColumn.Width = newWidth;
            }
        }

        private static void OnMinWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is GridViewColumn2 gridViewColumn)
            {
                // A raised minimum pushes BoundWidth up, which in turn widens the column through
                // OnBoundWidthChanged.
                if (gridViewColumn.ActualWidth < (double)e.NewValue)
                {
                    gridViewColumn.SetCurrentValue(BoundWidthProperty, (double)e.NewValue);
                }
            }
        }
    }
}
