/*
 * Applies one shared CellMargin to every cell hosted in a ContentPresenter by binding each newly
 * added presenter's Margin to this row presenter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace EvsaLix.UI.Controls
{
    public class GridViewRowPresenter2 : GridViewRowPresenter
    {
        public static readonly DependencyProperty CellMarginProperty = DependencyProperty.Register(
            nameof(CellMargin), typeof(Thickness), typeof(GridViewRowPresenter2), new PropertyMetadata(new Thickness(0)));

        public Thickness CellMargin
        {
            get => (Thickness)GetValue(CellMarginProperty);
            set => SetValue(CellMarginProperty, value);
        }

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            var presenter = visualAdded as ContentPresenter;

            // The binding uses this row presenter as its source, so later CellMargin changes reach
            // existing cells. Child types other than ContentPresenter keep their own margin.
            presenter?.SetBinding(MarginProperty, new Binding(nameof(CellMargin)) {Source = this});
        }
    }
}
