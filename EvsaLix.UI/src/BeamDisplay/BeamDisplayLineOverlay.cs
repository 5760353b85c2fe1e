/*
 * Represents a straight line overlay given by two end points. Each point notifies only on change
 * and, after construction, can be set only through Move.
 */
using System.Windows;

namespace EvsaLix.UI.BeamDisplay
{
    public class BeamDisplayLineOverlay : BeamDisplayOverlay
    {
        private Point _point1;
        private Point _point2;

        public BeamDisplayLineOverlay(BeamDisplayOverlayIdentifier identifier, Point point1, Point point2)
            : base(identifier)
        {
            Point1 = point1;
            Point2 = point2;
        }

        public Point Point1
        {
            get => _point1;
            private set
            {
                if (value.Equals(_point1))
                {
                    return;
                }
                _point1 = value;
                OnPropertyChanged(nameof(Point1));
            }
        }

        public Point Point2
        {
            get => _point2;
            private set
            {
                if (value.Equals(_point2))
                {
                    return;
                }
                _point2 = value;
                OnPropertyChanged(nameof(Point2));
            }
        }

        /// <summary>
        /// Point1 is assigned and notified before Point2, so a listener reacting to the first event
        /// still sees the old Point2. Calling SuspendChangeNotifications before Move and
        /// ResumeChangeNotifications after it delivers both events together.
        /// </summary>
        public void Move(Point point1, Point point2)
        {
            Point1 = point1;
            Point2 = point2;
        }
    }
}
