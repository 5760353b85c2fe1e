/*
 * Read-only covariance matrix terms, together with the Z location they belong to.
 */
namespace M2.Interfaces.ResultEngine
{
    public interface ICovMatrix
    {
        double X2 { get; }
        double Y2 { get; }
        double XY { get; }
        double ZLoc { get; }
    }
}
