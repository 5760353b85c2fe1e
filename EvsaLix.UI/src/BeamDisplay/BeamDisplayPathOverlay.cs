/*
 * Describes an overlay drawn from a path string at a fixed width and height. Width, Height and
 * Path are set at construction and never notify. Location, Offset and FillColor can be changed
 * afterwards and notify through the base class only when the new value differs. Location and
 * Offset start at (0,0) until they are set.
 */
using System.Windows;
using System.Windows.Media;

namespace EvsaLix.UI.BeamDisplay
{
    public class BeamDisplayPathOverlay : BeamDisplayOverlay
    {
        private Color _fillColor;
        private Point _offset;
        private Point _location;

        public BeamDisplayPathOverlay(BeamDisplayOverlayIdentifier identifier, double width, double height, string path)
            : base(identifier)
        {
            Width = width;
            Height = height;
            // Path is stored as given, and this class neither parses nor checks it.
            Path = path;
        }

        public double Width { get; }
        public double Height { get; }

        public string Path { get; }

        public Point Location
        {
            get => _location;
            set
            {
                if (value.Equals(_location))
                {
                    return;
                }

                _location = value;
                OnPropertyChanged(nameof(Location));
            }
        }

        public Color FillColor
        {
            get => _fillColor;
            set
            {
                if (value.Equals(_fillColor))
                {
                    return;
                }

                _fillColor = value;
                OnPropertyChanged(nameof(FillColor));
            }
        }

        public Point Offset
        {
            get => _offset;
            set
            {
                if (value.Equals(_offset))
                {
                    return;
                }

                _offset = value;
                OnPropertyChanged(nameof(Offset));
            }
        }
    }
}
