namespace EvsaLix.Results.BeamWidthBasis
{
  /// <summary>
  /// 4 standard deviations from the 2nd moment average
  /// </summary>
  public class D4SigmaBeamWidth : IBeamWidthBasis
  {
    /// <summary>
    /// Gets the beam width basis type.
    /// </summary>
    /// <value>
    /// The type.
    /// </value>
    public BeamWidthBasisType Type => BeamWidthBasisType.D4Sigma;

    /// <summary>
    /// Visits the specified algorithm visitor.
    /// </summary>
    /// <param name="beamWidthBasisVisitor">The algorithm visitor.</param>
    public void Visit(IBeamWidthBasisVisitor beamWidthBasisVisitor)
    {
      // Double dispatch: the visitor's Accept overload for this concrete type is chosen, so
      // callers need no type switch.
      beamWidthBasisVisitor.Accept(this);
    }
  }
}
