/*
 * Exposes a beam width basis type and a Visit hook taking IBeamWidthBasisVisitor.
 */
namespace EvsaLix.Results.BeamWidthBasis
{
    public interface IBeamWidthBasis
    {
        BeamWidthBasisType Type { get; }
        void Visit(IBeamWidthBasisVisitor beamWidthBasisVisitor);
    }
}
