namespace EvsaLix.Results.BeamWidthBasis
{
  /// <summary>
  /// Knife edge 10-90% algorithm
  /// </summary>
  /// <seealso cref="BeamWidthBasis.IBeamWidthBasis" />
  public class KnifeEdge1090BeamWidth : IBeamWidthBasis
  {
    /// <summary>10-90% beamwidth algorithm</summary>
    public BeamWidthBasisType Type => BeamWidthBasisType.KnifeEdge1090;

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
