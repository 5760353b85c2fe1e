/*
 * Holds an overlay defined by an ordered list of points, which the constructors or ChangePoints
 * replace as a whole.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace EvsaLix.UI.BeamDisplay
{
    public class BeamDisplayMultiPointOverlay : BeamDisplayOverlay
    {
        private IReadOnlyList<Point> _points;

        public BeamDisplayMultiPointOverlay(BeamDisplayOverlayIdentifier identifier, params Point[] points)
            : base(identifier)
        {
            // The params array is stored without copying.
            Points = points;
        }

        public BeamDisplayMultiPointOverlay(BeamDisplayOverlayIdentifier identifier, IEnumerable<Point> points)
            : base(identifier)
        {
            Points = points.ToList();
        }

        public IReadOnlyList<Point> Points
        {
            get => _points;
            private set
            {
                // Equals compares the lists by reference, so a new list with the same points still
                // raises a notification, and only passing the same instance again is skipped.
                if (Equals(value, _points))
                {
                    return;
                }
                _points = value;
                OnPropertyChanged(nameof(Points));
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
    }
}
