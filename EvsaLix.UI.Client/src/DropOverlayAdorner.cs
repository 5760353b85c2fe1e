/*
 * Base drag-and-drop adorner that covers the adorned element with a stretched DropOverlay showing
 * text supplied by a subclass. A single ContentPresenter is the only visual child. The overlay is
 * built lazily by BuildContent the first time measure, arrange or visual-tree traversal reaches
 * it, so the subclass's GetOverlayText and CustomizeOverlay run after construction has finished,
 * not from the base constructor. Subclasses must implement GetOverlayText and may override
 * CustomizeOverlay to adjust the overlay before it is placed in the presenter.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvsaLix.UI.Controls;
using GongSolutions.Wpf.DragDrop;

namespace EvsaLix.UI
{
    public abstract class DropOverlayAdorner : DropTargetAdorner
    {
        /// <summary>
        /// Subtracted from the measured height; at zero the adorner measures to the full
        /// constraint, e.g. 400 high stays 400.
        /// </summary>
        private const int TOP_OFFSET = 0;

        private readonly ContentPresenter _contentPresenter;
        private readonly VisualCollection _visuals;
        private DropOverlay _overlay;

        protected abstract string GetOverlayText();

        protected DropOverlayAdorner(UIElement adornedElement, DropInfo dropInfo) : base(adornedElement, dropInfo)
        {
            _visuals = new VisualCollection(this);
            _contentPresenter = new ContentPresenter();
            _visuals.Add(_contentPresenter);
        }

        protected override int VisualChildrenCount
        {
            get
            {
                // In the designer no children are reported, so the overlay is never built there.
                if (DesignerProperties.GetIsInDesignMode(this))
                {
                    return 0;
                }
                return _visuals?.Count ?? 0;
            }
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            BuildContent();
            _contentPresenter.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
            return _contentPresenter.RenderSize;
        }

        protected virtual void CustomizeOverlay(DropOverlay dropOverlay)
        {
        }

        protected override Visual GetVisualChild(int index)
        {
            BuildContent();
            return _visuals[index];
        }

        protected override Size MeasureOverride(Size constraint)
        {
            BuildContent();
            return new Size(constraint.Width, constraint.Height - TOP_OFFSET);
        }

        private void BuildContent()
        {
            // Once the overlay exists, later layout passes reuse it, so GetOverlayText and
            // CustomizeOverlay are called at most once per adorner.
            if (_overlay != null)
            {
                return;
            }

            _overlay = new DropOverlay
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Stretch,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                OverlayText = GetOverlayText()
            };

            CustomizeOverlay(_overlay);
            _contentPresenter.Content = _overlay;
        }
    }
}
