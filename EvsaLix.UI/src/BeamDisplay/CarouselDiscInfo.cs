/*
 * Plain container of settable numbers: beam widths, a Z location, a centre, two semi-axes and an
 * orientation, with no checks or logic.
 */
namespace EvsaLix.UI.BeamDisplay
{
    public class CarouselDiscInfo
    {
        public double BeamWidthX { get; set; }

        public double BeamWidthY { get; set; }

        public double ZLocation { get; set; }

        public double CenterX { get; set; }

        public double CenterY { get; set; }

        public double SemiMajor { get; set; }

        public double SemiMinor { get; set; }

        public double Orientation { get; set; }
    }
}
