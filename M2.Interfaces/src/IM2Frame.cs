/*
 * One measured frame at a Z location, with a beam width and a centroid on each axis, all settable.
 */
namespace M2.Interfaces
{
    public interface IM2Frame
	{
        ResultEngine.ZLocation ZLocation { get; set; }
        double BeamWidthX { get; set; }
        double BeamWidthY { get; set; }
        double CentroidX { get; set; }
        double CentroidY { get; set; }
	}
}
