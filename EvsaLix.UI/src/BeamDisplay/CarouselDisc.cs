/*
 * Holds a grid of vertices with its X and Y extent and a Z location. SetSize records the grid size
 * and grows the vertex buffer when it is too small.
 */
namespace EvsaLix.UI.BeamDisplay
{
    public class CarouselDisc
    {
        public int VerticesWidth { get; private set; }

        public int VerticesHeight { get; private set; }

        public double MinX { get; set; }

        public double MaxX { get; set; }

        public double MinY { get; set; }

        public double MaxY { get; set; }

        public double ZLocation { get; set; }

        public int SubtractionOffset { get; set; }

        public void SetSize(int width, int height)
        {
            VerticesWidth = width;
            VerticesHeight = height;

            // The buffer only grows, and old contents are dropped when it does. After 20 x 20 and
            // then 10 x 10, it still holds 400 vertices, so go by VerticesWidth x VerticesHeight.
            if (Vertices.Length < width * height)
            {
                Vertices = new Vertex[width * height];
            }
        }

        public Vertex[] Vertices { get; set; } = new Vertex[1];
    }
}
