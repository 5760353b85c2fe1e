/*
 * Holds an ordered point list plus an optional viewport rectangle. Each is replaced as a whole
 * through its Change method and notified through the base class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace EvsaLix.UI.BeamDisplay
{
    public class BeamDisplayPolylineOverlay : BeamDisplayOverlay
    {
        private IReadOnlyList<Point> _points;
        private Rect? _viewport;

        public BeamDisplayPolylineOverlay(BeamDisplayOverlayIdentifier identifier, params Point[] points)
            : base(identifier)
        {
            Points = points;
        }

        public BeamDisplayPolylineOverlay(BeamDisplayOverlayIdentifier identifier, IEnumerable<Point> points)
            : base(identifier)
        {
            Points = points.ToList();
        }

        public IReadOnlyList<Point> Points
        {
            get => _points;
            private set
            {
                // The lists are compared by reference, so a new list with identical points still
                // notifies. The params overloads store the caller's array without copying.
                if (Equals(value, _points))
                {
                    return;
                }
                _points = value;
                OnPropertyChanged(nameof(Points));
            }
        }

        public Rect? Viewport
        {
            get => _viewport;
            private set
            {
                // Nullable Rect values compare by value, so passing an equal rectangle raises
                // nothing. ChangeViewport(null) clears the viewport and notifies only if one was
                // set.
                if (Equals(value, _viewport))
                {
                    return;
                }
                _viewport = value;
                OnPropertyChanged(nameof(Viewport));
            }
        }

        public void ChangePoints(IEnumerable<Point> points)
        {
            Points = points.ToList();
        }

        public void ChangePoints(params Point[] points)
        {
            Points = points;
        }

        public void ChangeViewport(Rect? viewport)
        {
            Viewport = viewport;
        }
    }
}
