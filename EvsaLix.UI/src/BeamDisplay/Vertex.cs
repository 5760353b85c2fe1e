/*
 * Mutable value type pairing a float position with a colour and a long value.
 */
using System.Windows.Media;

namespace EvsaLix.UI.BeamDisplay
{
    public struct Vertex
    {
        public Color Color { get; set; }

        public long Value { get; set; }

        public float X { get; set; }

        public float Y { get; set; }
    }
}
