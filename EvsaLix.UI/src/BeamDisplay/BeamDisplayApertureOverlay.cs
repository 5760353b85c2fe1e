/*
 * Models a rectangular overlay placed by its centre and size, with an aperture type fixed at
 * construction. Center, Width, Height and the inherited Rotation raise change notifications only
 * when a value differs, and Bounds is the axis-aligned rectangle derived from centre and size.
 * After construction, centre and size can change only through MoveAndResize, which keeps Bounds in
 * step with them.
 */
using System;
using System.Windows;

namespace EvsaLix.UI.BeamDisplay
{
    public class BeamDisplayApertureOverlay : BeamDisplayOverlay
    {
        private Point _center = new Point();
        private double _width;
        private double _height;

        public BeamDisplayApertureOverlay(
            BeamDisplayOverlayIdentifier identifier, BeamDisplayApertureOverlayType type, Point center, double width, double height)
            : base(identifier)
        {
            Type = type;
            Center = center;
            Width = width;
            Height = height;

            // Bounds is computed from the constructor arguments and is recomputed by
            // MoveAndResize. Example: centre (100,50) with size 40 x 20 gives top-left (80,40). A
            // negative width or height makes Size throw ArgumentException.
            Bounds = new Rect(new Point(center.X - (width / 2), center.Y - (height / 2)), new System.Windows.Size(width, height));
        }

        public BeamDisplayApertureOverlayType Type { get; }
        public Rect Bounds { get; private set; }

        public Point Center
        {
            get => _center;
            private set
            {
                if (value.Equals(_center))
                {
                    return;
                }

                _center = value;
                OnPropertyChanged(nameof(Center));
            }
        }

        public double Width
        {
            get => _width;
            private set
            {
                if (value.Equals(_width))
                {
                    return;
                }

                _width = value;
                OnPropertyChanged(nameof(Width));
            }
        }

        public double Height
        {
            get => _height;
            private set
            {
                if (value.Equals(_height))
                {
                    return;
                }

                _height = value;
                OnPropertyChanged(nameof(Height));
            }
        }

        public void MoveAndResize(Point center, double width, double height, double? rotation = 0)
        {
            // Bounds is built before anything is assigned, so a negative width or height throws
            // from Size and leaves the overlay unchanged.
            var bounds = new Rect(new Point(center.X - (width / 2), center.Y - (height / 2)), new System.Windows.Size(width, height));
            Center = center;
            Width = width;
            Height = height;
            // Rotation defaults to 0, so a call that omits it resets an earlier rotation, and
            // passing null clears it.
            Rotation = rotation;
            // Bounds has no notifying setter, so its notification is raised here. It comes last,
            // and only when the rectangle moved or changed size.
            if (!bounds.Equals(Bounds))
            {
                Bounds = bounds;
                OnPropertyChanged(nameof(Bounds));
            }
        }
    }
}
