namespace EvsaLix.Results.BeamWidthBasis
{
  /// <summary>
  /// 86.5% of frame energy
  /// </summary>
  /// <seealso cref="IBeamWidthBasis" />
  public class EPSS954BeamWidth : IBeamWidthBasis
  {
    /// <summary>
    /// Gets the beam width basis type.
    /// </summary>
    public BeamWidthBasisType Type => BeamWidthBasisType.EPSS954;

    /// <summary>
    /// Visits the specified algorithm visitor.
    /// </summary>
    /// <param name="beamWidthBasisVisitor">The algorithm visitor.</param>
    public void Visit(IBeamWidthBasisVisitor beamWidthBasisVisitor)
    {
      // Dispatches to the visitor's Accept overload for this type, so callers need no type switch.
      beamWidthBasisVisitor.Accept(this);
    }
  }
}
