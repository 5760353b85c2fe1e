/*
 * Declares one Accept overload for each of twelve beam width basis classes, so a caller can branch
 * on the concrete basis without casts. A new basis class needs a matching overload here, and every
 * implementer must then handle it.
 */
namespace EvsaLix.Results.BeamWidthBasis
{
    public interface IBeamWidthBasisVisitor
    {
        void Accept(D4SigmaBeamWidth d4SigmaBeamWidth);
        void Accept(EPSS954BeamWidth epss954BeamWidth);
        void Accept(KnifeEdge1090BeamWidth knifeEdge1090BeamWidth);
        void Accept(KnifeEdge1684BeamWidth knifeEdge1684BeamWidth);
        void Accept(PercentPeak50BeamWidth percentPeak50BeamWidth);
        void Accept(PercentPeak135BeamWidth percentPeak135BeamWidth);
        void Accept(KnifeEdgeProgBeamWidth knifeEdgeProgrammable);
        void Accept(PercentEnergyBeamWidth pecentEnergyBeamWidth);
        void Accept(PercentPeakBeamWidth percentPeakBeamWidth);
        void Accept(MovingSlitBeamWidth movingSlitBeamWidth);
        void Accept(SAProgBeamWidth SAProgBeamWidth);
        void Accept(SecondMomentBeamWidth secondMomentBeamWidth);
    }
}
