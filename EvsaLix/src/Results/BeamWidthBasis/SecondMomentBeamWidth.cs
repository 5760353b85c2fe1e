/*
 * Marks the second-moment beam-width basis, which has no parameters; Visit passes it to the
 * matching Accept overload.
 */
namespace EvsaLix.Results.BeamWidthBasis
{
  /// <summary>
  /// 2nd moment algorithm
  /// </summary>
  public class SecondMomentBeamWidth : IBeamWidthBasis
  {
    public BeamWidthBasisType Type => BeamWidthBasisType.SecondMoment;

    public void Visit(IBeamWidthBasisVisitor beamWidthBasisVisitor)
    {
      beamWidthBasisVisitor.Accept(this);
    }
  }
}
